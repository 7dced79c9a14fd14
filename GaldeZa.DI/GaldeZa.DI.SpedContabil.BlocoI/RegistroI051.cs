/*
 * Writes at most one line linking the current account to a reference account taken from the
 * store's chart mapping. The account comes from SetAccount, which the parent sets before each
 * Append. The set of fields is chosen once in the constructor from the layout version.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI051 : Registro
    {
        private IContabilStore contabilStore;
        private string _account;

        private readonly Alpha COD_ENT_REF = new Alpha("COD_ENT_REF", 2);
        private readonly Alpha COD_CCUS = new Alpha("COD_CCUS");
        private readonly Alpha COD_CTA_REF = new Alpha("COD_CTA_REF");
        private readonly Alpha COD_PLAN_REF = new Alpha("COD_PLAN_REF", 1);

        public RegistroI051(IContabilStore contabilStore) : base("I051")
        {
            this.contabilStore = contabilStore;
            AddFields();
        }

        public void SetAccount(string account)
        {
            // The value persists between calls, so an Append without a fresh SetAccount reuses the
            // previous account.
            _account = account;
        }

        private void AddFields()
        {
            // Layouts below Layout8 register COD_ENT_REF first. Layout8 and later register only
            // COD_CCUS and COD_CTA_REF.
            if (contabilStore.CodigoLayoutEcd < VersaoECDLayoutEnum.Layout8)
            {
                AddFields2018();
            }
            else
            {
                AddFields2019();
            }
        }
        private void AddFields2018()
        {
            this.AddField(COD_ENT_REF);
            this.AddField(COD_CCUS);
            this.AddField(COD_CTA_REF);
        }

        private void AddFields2019()
        {
            this.AddField(COD_CCUS);
            this.AddField(COD_CTA_REF);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first link whose entity account code matches is used. With no match, the
            // method returns and no line is written for this account.
            var contaVinculada = contabilStore.VigenciaDoVinculoDoPlanoDeContas.ContasVinculadas.FirstOrDefault(vinculo => vinculo.CodigoDaContaDaEntidade == _account);
            if (contaVinculada == null)
            {
                return;
            }

            // COD_ENT_REF is assigned on every layout. It only reaches a line on layouts below
            // Layout8, where it is registered.
            this.COD_ENT_REF.Value = contabilStore.VigenciaDoVinculoDoPlanoDeContas.TributacaoLucro;
            // The cost center is always written empty.
            this.COD_CCUS.Value = String.Empty;
            this.COD_CTA_REF.Value = contaVinculada.CodigoDaContaDaReceita;

            AppendLine(stringBuilder);
        }
    }
}
