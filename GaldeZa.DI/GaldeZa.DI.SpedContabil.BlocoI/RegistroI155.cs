/*
 * Takes the period received from the parent I150 and writes one I155 balance line per account with
 * balance, in account order. After each line it passes the account code and the period to the
 * child I157. Each line carries the opening balance, debits, credits and closing balance, with the
 * balances written as unsigned amounts and separate D or C indicators. Accounts with no opening
 * balance, no movement and no qualifying prior-plan transfer are skipped.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI155 : Registro
    {
        private readonly IContabilStore _contabilStore;

        private readonly Campos.Alpha COD_CTA = new Campos.Alpha("COD_CTA", 255);
        private readonly Campos.Alpha COD_CCUS = new Campos.Alpha("COD_CCUS", 255);
        private readonly Campos.Numerico SaldoInicial = new Campos.Numerico("SaldoInicial", 019, true);
        private readonly Campos.Alpha IND_DC_INI = new Campos.Alpha("IND_DC_INI", 01);
        private readonly Campos.Numerico VL_DEB = new Campos.Numerico("VL_DEB", 019, true);
        private readonly Campos.Numerico VL_CRED = new Campos.Numerico("VL_CRED", 019, true);
        private readonly Campos.Numerico VL_SLD_FIN = new Campos.Numerico("VL_SLD_FIN", 019, true);
        private readonly Campos.Alpha IND_DC_FIN = new Campos.Alpha("IND_DC_FIN", 01);


        public RegistroI155(IContabilStore contabilStore) : base("I155")
        {
            _contabilStore = contabilStore;
            AddFields();
            AddRecords();
        }

        private void AddRecords()
        {
            AddRecord(new RegistroI157(_contabilStore));
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first parent key must be a PeriodoContabil; a missing or differently typed key
            // becomes null through as and throws.
            var periodo = chaveRegistroSuperior.FirstOrDefault() as PeriodoContabil
                          ?? throw new Exception("Periodo não deveria ser nulo");

            var contas = _contabilStore
                .PlanoDeContasComSaldo(periodo.DataInicial, periodo.DataFinal)
                .OrderBy(c => c.Account);

            foreach (var registro in contas)
            {
                // True when the store holds a prior-plan balance entry for this account, dated
                // within the period inclusive, whose SaldoInicial is zero. That keeps an otherwise
                // all-zero account in the output.
                var possuiTransferenciaDeSaldo = _contabilStore
                    .SaldosDosPlanosAnteriores
                    .FindAll(c => c.CodigoDaConta == registro.Account && c.Data >= periodo.DataInicial && c.Data <= periodo.DataFinal)
                    .Where(c => c.SaldoInicial == 0)
                    .Any();

                if (registro.SaldoInicial == 0 && registro.Debit == 0 && registro.Credit == 0 && possuiTransferenciaDeSaldo == false)
                {
                    continue;
                }

                // Example: an opening balance of 100, debit 30 and credit 150 give -20, written as
                // VL_SLD_FIN 20 with IND_DC_FIN C; a zero balance is reported as D.
                var saldoFinal = registro.SaldoInicial + registro.Debit - registro.Credit;

                COD_CTA.Value = registro.Account;
                COD_CCUS.Value = string.Empty;
                IND_DC_INI.Value = registro.SaldoInicial >= 0 ? "D" : "C";
                SaldoInicial.Value = (registro.SaldoInicial < 0 ? registro.SaldoInicial * -1 : registro.SaldoInicial);
                VL_DEB.Value = registro.Debit;
                VL_CRED.Value = registro.Credit;
                IND_DC_FIN.Value = saldoFinal >= 0 ? "D" : "C";
                VL_SLD_FIN.Value = (saldoFinal < 0 ? saldoFinal * -1 : saldoFinal);
                AppendLine(stringBuilder);
                // Key order matters, because I157 reads the account code first and the period
                // second.
                AppendFilhos(stringBuilder, registro.Account, periodo);
            }
        }

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(COD_CCUS);
            AddField(SaldoInicial);
            AddField(IND_DC_INI);
            AddField(VL_DEB);
            AddField(VL_CRED);
            AddField(VL_SLD_FIN);
            AddField(IND_DC_FIN);
        }
    }
}
