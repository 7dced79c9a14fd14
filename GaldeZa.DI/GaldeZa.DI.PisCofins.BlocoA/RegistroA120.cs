/*
 * Writes A120 lines for import documents. Per document it sums the service value and the PIS and
 * COFINS bases and amounts, and picks the payment dates and execution place from the movements
 * handed in. All output comes from the list overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA120 : Registro, IRegistroMovimentoFilho
    {
        private readonly Campos.Numerico _valorTotalServico =
            new Campos.Numerico("VL_TOT_SERV", 19, true, false, 2);

        private readonly Campos.Numerico _valorBasePis =
            new Campos.Numerico("VL_BC_PIS", 19, true, false, 2);

        private readonly Campos.Numerico _valorPisImportacao =
            new Campos.Numerico("VL_PIS_IMP", 19, false, false, 2);

        private readonly Campos.NumericoData _dataPagamentoPis =
            new Campos.NumericoData("DT_PAG_PIS", false);

        private readonly Campos.Numerico _valorBaseCofins =
            new Campos.Numerico("VL_BC_COFINS", 19, true, false, 2);

        private readonly Campos.Numerico _valorCofinsImportacao =
            new Campos.Numerico("VL_COFINS_IMP", 19, false, false, 2);

        private readonly Campos.NumericoData _dataPagamentoCofins =
            new Campos.NumericoData("DT_PAG_COFINS", false);

        private readonly Campos.Alpha _localExecucaoServio =
            new Campos.Alpha("LOC_EXE_SERV", 1, false, true);

        public RegistroA120(IContribStore storeContrib) : base("A120")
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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var movimentosValidos = movimentos.SomenteEntradas().SomenteImportacao();

            // Only entries that pass SomenteEntradas and SomenteImportacao and have both ValorPis
            // and ValorCofins above zero count. A line with PIS but no COFINS drops out of its
            // document's sums, and lines are grouped by DocEntry alone.
            var notasImportacao = movimentosValidos.Where(c => c.ValorPis > 0m && c.ValorCofins > 0m)
                .GroupBy(c => new { c.DocEntry });

            foreach (var notaImportacao in notasImportacao)
            {
                _valorTotalServico.Value = notaImportacao.Sum(c => c.ValorMercadoria);
                _valorBasePis.Value = notaImportacao.Sum(c => c.BasePis);
                _valorPisImportacao.Value = notaImportacao.Sum(c => c.ValorPis);
                // If the latest CompDate is DateTime.MinValue, every line has MinValue there, so
                // the latest DataEntradaSaida is used instead. Otherwise the latest CompDate wins,
                // so one set CompDate beats all unset ones.
                _dataPagamentoPis.Value = notaImportacao.Max(c => c.CompDate) == DateTime.MinValue
                    ? notaImportacao.Max(c => c.DataEntradaSaida)
                    : notaImportacao.Max(c => c.CompDate);

                _valorBaseCofins.Value = notaImportacao.Sum(c => c.BaseCofins);
                _valorCofinsImportacao.Value = notaImportacao.Sum(c => c.ValorCofins);
                _dataPagamentoCofins.Value = notaImportacao.Max(c => c.CompDate) == DateTime.MinValue
                    ? notaImportacao.Max(c => c.DataEntradaSaida)
                    : notaImportacao.Max(c => c.CompDate);

                // Max over strings skips nulls. The result is "0" when any OrigemIbge is non-empty
                // and "1" when the non-null values are all empty. If all values are null, Max
                // returns null, which differs from string.Empty and gives "0".
                _localExecucaoServio.Value = notaImportacao.Max(c => c.OrigemIbge) != string.Empty ? "0" : "1";

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// This overload writes nothing, so A120 lines appear only through the list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
