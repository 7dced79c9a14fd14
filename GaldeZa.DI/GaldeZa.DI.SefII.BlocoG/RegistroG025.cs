/*
 * Builds G025 summary lines from a list of Movimento rows. The constructor registers sixteen field
 * objects, and Append(stringBuilder, movimentos) groups the rows by operation, emitter, model,
 * series and subseries. For each group it overwrites every field's Value and emits one line. The
 * fields are shared instance state, so each AppendLine call writes whatever the loop has just
 * assigned.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    // ReSharper disable once InconsistentNaming
    public class RegistroG025 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serieDocFiscal = new Alpha("SER", 255);
        private readonly Numerico _subSerieDocFiscal = new Numerico("SUB", 1);
        private readonly Numerico _numeroPrimeiroDocFiscalEmitidoPeriodo = new Numerico("NUM_DOC_INI", 1);
        private readonly Numerico _numeroUltimoDocFiscalEmitidoPeriodo = new Numerico("NUM_DOC_FIN", 1);
        private readonly Numerico _quantDocComRepercussaoRegistradosPeriodo = new Numerico("QTD_DOC", 1);
        private readonly Numerico _quantDocCanceladosInutilizadosDenegadosRegistradosPeriodo = new Numerico("QTD_CANC", 1);
        private readonly Numerico _valorContabilTotalPeriodo = new Numerico("VL_CONT", 1, false);
        private readonly Numerico _valorTotalIssPeriodo = new Numerico("VL_ISS", 1, false);
        private readonly Numerico _valorTotalIssRetidoTomadorPeriodo = new Numerico("VL_RT_ISS", 1, false);
        private readonly Numerico _valorTotalIcmsCreditadoDebitadoPeriodo = new Numerico("VL_ICMS", 1, false);
        private readonly Numerico _valorTotalIcmsStPeriodo = new Numerico("VL_ICMS_ST", 1, false);
        private readonly Numerico _valorTotalIcmsAntecipacaoTributariaOperEntradaPeriodo = new Numerico("VL_AT", 1, false);
        private readonly Numerico _valorTotalIpiCreditadoDebitadoPeriodo = new Numerico("VL_IPI", 1, false);

        public RegistroG025(IStoreSef storeSef)
            : base("G025")
        {
            _storeSef = storeSef;

            // Field initializers run before the constructor body, so every field passed to
            // AddField here is already constructed.
            AddFields();
        }

        /// <summary>
        /// The calls follow the column sequence IND_OPER through VL_IPI, and reordering them
        /// changes the sequence handed to the base class.
        /// </summary>
        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_indicadorEmitente);
            AddField(_codigoModelo);
            AddField(_serieDocFiscal);
            AddField(_subSerieDocFiscal);
            AddField(_numeroPrimeiroDocFiscalEmitidoPeriodo);
            AddField(_numeroUltimoDocFiscalEmitidoPeriodo);
            AddField(_quantDocComRepercussaoRegistradosPeriodo);
            AddField(_quantDocCanceladosInutilizadosDenegadosRegistradosPeriodo);
            AddField(_valorContabilTotalPeriodo);
            AddField(_valorTotalIssPeriodo);
            AddField(_valorTotalIssRetidoTomadorPeriodo);
            AddField(_valorTotalIcmsCreditadoDebitadoPeriodo);
            AddField(_valorTotalIcmsStPeriodo);
            AddField(_valorTotalIcmsAntecipacaoTributariaOperEntradaPeriodo);
            AddField(_valorTotalIpiCreditadoDebitadoPeriodo);
        }

        /// <summary>
        /// Emits one G025 line per distinct key combination, and an empty list yields no lines.
        /// Example: rows of series 1 with serials 10, 12 and 11, plus one row of series 2 (other
        /// keys equal), give two lines. The first has NUM_DOC_INI 10 and NUM_DOC_FIN 12.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The anonymous-type key compares its five properties by value, so rows with equal
            // values share a group. Groups come out in the order their keys first appear in the
            // list.
            var notasAgrupadasModeloSerie = movimentos.GroupBy(c => new { c.IndicadorOperacao, c.IndicadorEmitente, c.Model, c.SeriesStr, c.SubStr });

            foreach (var notasAgrupadoModeloSerie in notasAgrupadasModeloSerie)
            {
                // Every row in a group carries the same five key values, so the first row supplies
                // them for the whole group.
                var movimento = notasAgrupadoModeloSerie.First();
                _indicadorOperacao.Value = movimento.IndicadorOperacao;
                _indicadorEmitente.Value = movimento.IndicadorEmitente;
                _codigoModelo.Value = movimento.Model;
                _serieDocFiscal.Value = movimento.SeriesStr;
                _subSerieDocFiscal.Value = movimento.SubStr;
                // Min and Max run over every row in the group, cancelled rows included, because no
                // filter precedes them.
                _numeroPrimeiroDocFiscalEmitidoPeriodo.Value = notasAgrupadoModeloSerie.Select(c => c.Serial).Min();
                _numeroUltimoDocFiscalEmitidoPeriodo.Value = notasAgrupadoModeloSerie.Select(v => v.Serial).Max();
                // Rows are reduced to distinct ObjType/DocEntry pairs before counting, so a
                // document spread over several rows counts once. For example, pairs (13,5), (13,5)
                // and (13,6) count as 2.
                _quantDocComRepercussaoRegistradosPeriodo.Value = notasAgrupadoModeloSerie.SomenteNaoCancelados().Select(c => new { c.ObjType, c.DocEntry }).Distinct().Count();
                _quantDocCanceladosInutilizadosDenegadosRegistradosPeriodo.Value = notasAgrupadoModeloSerie.SomenteCancelados().Select(c => new { c.ObjType, c.DocEntry }).Distinct().Count();
                // The monetary sums cover every row in the group, with no cancellation filter.
                _valorContabilTotalPeriodo.Value = notasAgrupadoModeloSerie.Sum(c => c.ValorContabil);
                _valorTotalIssPeriodo.Value = notasAgrupadoModeloSerie.Sum(c => c.ValorIss);
                _valorTotalIssRetidoTomadorPeriodo.Value = notasAgrupadoModeloSerie.Sum(c => c.ValorIssRetido);
                // VL_ICMS is fixed at zero for every group, as are VL_AT and VL_IPI below, while
                // VL_ICMS_ST is summed from the rows.
                _valorTotalIcmsCreditadoDebitadoPeriodo.Value = 0m;
                _valorTotalIcmsStPeriodo.Value = notasAgrupadoModeloSerie.Sum(c => c.ValorIcmsSt);
                _valorTotalIcmsAntecipacaoTributariaOperEntradaPeriodo.Value = 0m;
                _valorTotalIpiCreditadoDebitadoPeriodo.Value = 0m;
                // Must follow all sixteen assignments, since it writes the current field values,
                // which the next iteration overwrites.
                AppendLine(stringBuilder);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotImplementedException();
        }
    }
}
