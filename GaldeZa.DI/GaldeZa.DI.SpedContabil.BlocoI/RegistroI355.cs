/*
 * Writes one I355 line for each account value that the store returns for the period set through
 * SetPeriode. Each line gives the account code, an empty cost-centre code, the absolute value and
 * a debit-or-credit flag.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedContabil;
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI355 : Registro
    {
        readonly IContabilStore contabilStore;

        private readonly Alpha COD_CTA = new Alpha("COD_CTA", 255);
        private readonly Alpha COD_CCUS = new Alpha("COD_CCUS", 255);
        private readonly Numerico VL_CTA = new Numerico("VL_CTA", 19, true, false, 2);
        private readonly Alpha IND_DC = new Alpha("IND_DC", 1);

        private PeriodoContabil _periodoContabil;

        public RegistroI355(IContabilStore contabilStore) : base("I355")
        {
            this.contabilStore = contabilStore;
            AddFields();
        }

        /// <summary>
        /// Must be called before Append, which reads the period's start and end dates and fails if
        /// no period was set.
        /// </summary>
        public void SetPeriode(PeriodoContabil periodoContabil)
        {
            _periodoContabil = periodoContabil;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            IEnumerable<PlanoContaComValorDaConta> planoDeContasComValorDaConta = contabilStore.ValorDosPlanoDeContasDeResultado(_periodoContabil.DataInicial, _periodoContabil.DataFinal);

            foreach (PlanoContaComValorDaConta planoContaComValorDaConta in planoDeContasComValorDaConta)
            {
                COD_CTA.Value = planoContaComValorDaConta.Account;
                COD_CCUS.Value = string.Empty;
                // The sign moves into IND_DC: a value of -150.00 writes 150.00 with C, 80.00
                // writes D, and zero writes C.
                VL_CTA.Value = Math.Abs(planoContaComValorDaConta.ValorDaConta);
                IND_DC.Value = planoContaComValorDaConta.ValorDaConta > 0 ? "D" : "C";
                // The four fields are shared across iterations, so each line must be appended
                // before the next account overwrites them.
                AppendLine(stringBuilder);
            }
        }

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(COD_CCUS);
            AddField(VL_CTA);
            AddField(IND_DC);
        }
    }
}
