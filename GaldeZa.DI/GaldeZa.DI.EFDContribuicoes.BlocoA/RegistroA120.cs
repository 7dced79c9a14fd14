/*
 * Writes one line per document of imported movements that carry both PIS and COFINS above zero,
 * summing each document's values and choosing one payment date for both taxes. Movements come from
 * the parent key passed to Append and are grouped by DocEntry; each group overwrites the shared
 * field objects before its line is written.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA120 : Sped.Registro
    {
        private readonly Numerico _valorTotalServico = new Numerico("VL_TOT_SERV", 19, true, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, true, false, 2);
        private readonly Numerico _valorPisImportacao = new Numerico("VL_PIS_IMP", 19, false, false, 2);
        private readonly NumericoData _dataPagamentoPis = new NumericoData("DT_PAG_PIS", false);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
        private readonly Numerico _valorCofinsImportacao = new Numerico("VL_COFINS_IMP", 19, false, false, 2);
        private readonly NumericoData _dataPagamentoCofins = new NumericoData("DT_PAG_COFINS", false);
        private readonly Alpha _localExecucaoServio = new Alpha("LOC_EXE_SERV", 1, false, true, null);

        public RegistroA120() : base("A120")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_valorTotalServico);
            AddField(_valorBasePis);
            AddField(_valorPisImportacao);
            AddField(_dataPagamentoPis);
            AddField(_valorBaseCofins);
            AddField(_valorCofinsImportacao);
            AddField(_dataPagamentoCofins);
            AddField(_localExecucaoServio);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Movements with zero PIS or zero COFINS are dropped, so a document made only of such
            // lines writes nothing.
            var chave = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteImportacao()
                .Where(c => c.ValorPIS > 0 && c.ValorCOFINS > 0);

            foreach (var item in chave.GroupBy(c => new { c.DocEntry }))
            {
                // If the latest CompDate is DateTime.MinValue, no item in the group has a later
                // one, so the latest DataEntradaSaida is used instead.
                var dataPagamentoPis = item.Max(c => c.CompDate) == DateTime.MinValue
                    ? item.Max(c => c.DataEntradaSaida)
                    : item.Max(c => c.CompDate);

                // Sums run over the whole group: items of 100 and 50 give VL_TOT_SERV 150.
                _valorTotalServico.Value = item.Sum(c => c.ValorMercadoria);
                _valorBasePis.Value = item.Sum(c => c.BasePIS);
                _valorPisImportacao.Value = item.Sum(c => c.ValorPIS);
                _dataPagamentoPis.Value = dataPagamentoPis;
                _valorBaseCofins.Value = item.Sum(c => c.BaseCOFINS);
                _valorCofinsImportacao.Value = item.Sum(c => c.ValorCOFINS);
                _dataPagamentoCofins.Value = dataPagamentoPis;
                // Max returns a non-empty code when any item has one, giving "0"; only when the
                // largest code is empty is "1" written.
                _localExecucaoServio.Value = item.Max(c => c.CodIBGE) != string.Empty ? "0" : "1";

                AppendLine(stringBuilder);
            }
        }
    }
}
