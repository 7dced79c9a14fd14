/*
 * Writes one G050 summary line from a list of movements and writes nothing when no movements
 * remain after SomenteNaoCancelados. Append fills every field from the filtered list and then
 * calls AppendLine from the Registro base. The field objects are created once per instance and
 * overwritten on each call. Any extra Append call writes a separate line with freshly computed
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG050 : Registro, IRegistroMovimentoFilho
    {
        private IStoreSef _storeSef;
        /// <summary>
        /// The record's fields in declaration order; AddFields registers them with the base in this
        /// same sequence.
        /// </summary>
        private readonly Numerico _indicadorResumo = new Numerico("IND_MRO", 1, true, false, 0);
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codClasseOperPrestacao = new Alpha("COP", 4, false, false, null);
        private readonly Numerico _qtdeLancamentosRepercussaoTipoResumo = new Numerico("QTD_LCTO", 1, true, false, 0);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorContabilOperIssProprioMunicipio = new Numerico("VL_CONT_PRP", 1, false, false, 2);
        private readonly Numerico _valorContabilOperIssOutrosMunicipio = new Numerico("VL_CONT_OUT", 1, false, false, 2);
        private readonly Numerico _valorTotalIss = new Numerico("VL_ISS", 1, false, false, 2);
        private readonly Numerico _valorTotalIssRetidoTomador = new Numerico("VL_RT_ISS", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsCreditadoDebitado = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsStEntradas = new Numerico("VL_ST_ENT", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsRetido = new Numerico("VL_ST_FNT", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsStAlienanteSaidasInternas = new Numerico("VL_ST_UF", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsAntecipacaoTributariaCreditado = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorTotalIpiCreditadoDebitado = new Numerico("VL_IPI", 1, false, false, 2);

        /// <summary>
        /// The "G050" passed to the base is the record code; AddFields must run in the constructor
        /// so the fields are registered before any Append.
        /// </summary>
        public RegistroG050(IStoreSef storeSef) : base("G050")
        {
            _storeSef = storeSef;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_indicadorResumo);
            AddField(_indicadorOperacao);
            AddField(_dataDocumento);
            AddField(_codClasseOperPrestacao);
            AddField(_qtdeLancamentosRepercussaoTipoResumo);
            AddField(_valorContabil);
            AddField(_valorContabilOperIssProprioMunicipio);
            AddField(_valorContabilOperIssOutrosMunicipio);
            AddField(_valorTotalIss);
            AddField(_valorTotalIssRetidoTomador);
            AddField(_valorTotalIcmsCreditadoDebitado);
            AddField(_valorTotalIcmsStEntradas);
            AddField(_valorTotalIcmsRetido);
            AddField(_valorTotalIcmsStAlienanteSaidasInternas);
            AddField(_valorTotalIcmsAntecipacaoTributariaCreditado);
            AddField(_valorTotalIpiCreditadoDebitado);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Reassigns only the local parameter to a new filtered list, so the caller's list is
            // left unchanged.
            movimentos = movimentos.SomenteNaoCancelados().ToList();
            // If every movement is filtered out, the method returns without calling AppendLine, so
            // no G050 line appears.
            if (!movimentos.Any())
            {
                return;
            }

            // IND_OPER and DT_DOC come from the first remaining movement only; the values on the
            // other movements are ignored.
            var movimento = movimentos.First();
            _indicadorResumo.Value = 2;
            _indicadorOperacao.Value = movimento.IndicadorOperacao;
            _dataDocumento.Value = movimento.DocLanc;
            _codClasseOperPrestacao.Value = "OP00";
            // Counts distinct (ObjType, DocEntry) pairs, not rows. For example, (13,5), (13,5) and
            // (18,5) give 2.
            _qtdeLancamentosRepercussaoTipoResumo.Value = movimentos.Select(c => new { c.ObjType, c.DocEntry }).Distinct().Count();
            _valorContabil.Value = movimentos.Sum(c => c.ValorContabil);

            // Only movements selected by SomenteEntradasInternas add ValorIss here; those selected
            // by SomenteEntradasInterestaduais feed the next field instead.
            _valorContabilOperIssProprioMunicipio.Value = movimentos.SomenteEntradasInternas().Sum(c => c.ValorIss);
            _valorContabilOperIssOutrosMunicipio.Value = movimentos.SomenteEntradasInterestaduais().Sum(c => c.ValorIss);
            _valorTotalIss.Value = movimentos.Sum(c => c.ValorIss);
            _valorTotalIssRetidoTomador.Value = movimentos.Sum(c => c.ValorIssRetido);
            // ICMS and, further down, IPI are summed only over movements that SomenteCredito
            // keeps. ISS totals above use the whole filtered list.
            _valorTotalIcmsCreditadoDebitado.Value = movimentos.SomenteCredito().Sum(c => c.ValorIcms);
            _valorTotalIcmsStEntradas.Value = movimentos.SomenteEntradas().Sum(c => c.ValorIcmsSt);
            // These three fields are always written as zero, whatever the movements contain.
            _valorTotalIcmsRetido.Value = decimal.Zero;
            _valorTotalIcmsStAlienanteSaidasInternas.Value = decimal.Zero;
            _valorTotalIcmsAntecipacaoTributariaCreditado.Value = decimal.Zero;
            _valorTotalIpiCreditadoDebitado.Value = movimentos.SomenteCredito().Sum(c => c.ValorIpi);

            AppendLine(stringBuilder);
        }
    }
}
