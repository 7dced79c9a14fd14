/*
 * Writes the I157 prior-plan balance-transfer lines beneath an I155 account line. The parent
 * passes the account code and the period. Each entry of the store's SaldosDosPlanosAnteriores for
 * that account dated inside the period yields one line with the previous account code, cost
 * center, opening balance and indicator.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI157 : Registro
    {
        private readonly IContabilStore _contabilStore;

        private readonly Campos.Alpha COD_CTA = new Campos.Alpha("COD_CTA", 255);
        private readonly Campos.Alpha COD_CCUS = new Campos.Alpha("COD_CCUS", 255);
        private readonly Campos.Numerico VL_SLD_INI = new Campos.Numerico("VL_SLD_INI", 019, true);
        private readonly Campos.Alpha IND_DC_INI = new Campos.Alpha("IND_DC_INI", 1);

        public RegistroI157(IContabilStore contabilStore):base("I157")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Keys are read by position: a non-string first key or a non-period second key becomes
            // null through as and throws.
            var conta = chaveRegistroSuperior.FirstOrDefault() as string
                        ?? throw new Exception("Codigo da conta não pode ser nulo");

            var periodo = chaveRegistroSuperior.Skip(1).FirstOrDefault() as PeriodoContabil
                          ?? throw new Exception("Periodo não deveria ser nulo");

            var saldosDoPlanoAnterior = _contabilStore.SaldosDosPlanosAnteriores
                .FindAll(c => c.CodigoDaConta == conta &&
                              c.Data >= periodo.DataInicial && 
                              c.Data <= periodo.DataFinal);

            // Every entry in the date range is written, including nonzero balances that do not
            // count toward I155's decision to emit its line. Values are copied as stored, with no
            // sign conversion.
            foreach (var trasnferenciaSaldo in saldosDoPlanoAnterior)
            {
                COD_CTA.Value = trasnferenciaSaldo.CodigoDaContaAnterior;
                COD_CCUS.Value = trasnferenciaSaldo.CodigoDoCentroDeCustos;
                VL_SLD_INI.Value = trasnferenciaSaldo.SaldoInicial;
                IND_DC_INI.Value = trasnferenciaSaldo.IndicadorSituacao;
                AppendLine(stringBuilder);
            }
        }

        private void AddFields()
        {
            AddField(COD_CTA);
            AddField(COD_CCUS);
            AddField(VL_SLD_INI);
            AddField(IND_DC_INI);
        }
    }
}
