/*
 * Writes daily summary lines for register "E305" from a list of movements. For each day from the
 * store's start date to the end of that month, it groups the day's movements by operation
 * indicator, loads counts and sums into the field objects, and writes one line per group. The
 * field objects are shared state reused for every line, so a value stays from the previous line
 * unless the loop sets it again. Only the list-based Append produces output; the params overload
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    /// <summary>
    /// Callers must use Append with a movement list, because the params override always throws.
    /// </summary>
    public class RegistroE305 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Supplies DataInicio, which fixes the first day and the month that Append walks through.
        /// </summary>
        private readonly IStoreSef _storeSef;

        /// <summary>
        /// Indicators and the count are built with 0 as the last argument, while the money fields
        /// below use 2.
        /// </summary>
        private readonly Numerico _indicadorResumo = new Numerico("IND_MRO", 1, true, false, 0);
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OP", 1, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoOperacaoPrestacao = new Alpha("COP", 4, false, false, null);
        private readonly Alpha _contaContabil = new Alpha("NUM_LCTO", 12, false, false, null);
        private readonly Numerico _quantidadeLancamentos = new Numerico("QTD_LCTO", 1, true, false, 0);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIcmsStEntrada = new Numerico("VL_ST_ENT", 1, false, false, 2);
        private readonly Numerico _valorIcmsStRetido = new Numerico("VL_ST_FNT", 1, false, false, 2);
        private readonly Numerico _valorIcmsStInternas = new Numerico("VL_ST_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsStInterestaduais = new Numerico("VL_ST_OE", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacaoTributaria = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorIsentasNaoTributadasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIpi = new Numerico("VL_BC_IPI", 1, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 1, false, false, 2);
        private readonly Numerico _valorIsentasIpi = new Numerico("VL_ISNT_IPI", 1, false, false, 2);
        private readonly Numerico _valorOutrasIpi = new Numerico("VL_OUT_IPI", 1, false, false, 2);


        public RegistroE305(IStoreSef storeSef) : base("E305")
        {
            _storeSef = storeSef;
            // Registers the fields with the base Registro in the order listed in AddField.
            AddField();
        }

        private void AddField()
        {
            AddField(_indicadorResumo);
            AddField(_indicadorOperacao);
            AddField(_dataDocumento);
            AddField(_codigoOperacaoPrestacao);
            AddField(_contaContabil);
            AddField(_quantidadeLancamentos);
            AddField(_valorContabil);
            AddField(_valorOperacoesIss);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorIcmsStEntrada);
            AddField(_valorIcmsStRetido);
            AddField(_valorIcmsStInternas);
            AddField(_valorIcmsStInterestaduais);
            AddField(_valorIcmsAntecipacaoTributaria);
            AddField(_valorIsentasNaoTributadasIcms);
            AddField(_valorOutrasIcms);
            AddField(_valorBaseCalculoIpi);
            AddField(_valorIpi);
            AddField(_valorIsentasIpi);
            AddField(_valorOutrasIpi);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // This field is set once before the loop, so every line written by this call carries
            // the same value.
            _indicadorResumo.Value = 0;
            // Thirty-one steps cover the longest month; the return ends the walk at the first date
            // in the next month. For example, with a start of February 1 in a non-leap year, i =
            // 28 gives March 1 and Append returns. With a start on the 15th of a 30-day month, i =
            // 16 reaches the next month, so only the 15th to the 30th are covered.
            for (int i = 0; i < 31; i++)
            {
                var date = _storeSef.DataInicio.AddDays(i);

                if (date.Month != _storeSef.DataInicio.Month)
                    return;

                // Each day's movements are grouped by indicator and date, and the date is already
                // fixed, so there is one line per indicator value. GroupBy keeps the order in
                // which keys first appear in the list. A day with no movements writes nothing.
                foreach (var datas in
                    movimentos.Where(c => c.DocDoc.Date == date.Date).GroupBy(m =>
                        new {m.IndicadorOperacao, DocDate = m.DocDoc.Date}))
                {
                    _indicadorOperacao.Value = datas.Key.IndicadorOperacao;
                    _dataDocumento.Value = datas.Key.DocDate;
                    _codigoOperacaoPrestacao.Value = string.Empty;
                    // The number of movements in the group.
                    _quantidadeLancamentos.Value = datas.Count();
                    _valorContabil.Value = datas.Sum(c => c.ValorContabil);
                    _valorOperacoesIss.Value = datas.Sum(c => c.ValorIss);
                    _valorBaseCalculoIcms.Value = datas.Sum(c => c.BaseIcms);
                    _valorIcms.Value = datas.Sum(c => c.ValorIcms);
                    _valorIcmsSt.Value = datas.Sum(c => c.ValorIcmsSt);
                    // These three totals sum ValorIcmsSt over the subsets that the SomenteCredito,
                    // SomenteContribuicaoSocial and SomenteSaidasInterestaduais filters return,
                    // not over the whole group.
                    _valorIcmsStEntrada.Value = datas.SomenteCredito().Sum(c => c.ValorIcmsSt);
                    _valorIcmsStRetido.Value = datas.SomenteContribuicaoSocial().Sum(c => c.ValorIcmsSt);
                    // This total is always written as zero.
                    _valorIcmsStInternas.Value = 0d;
                    _valorIcmsStInterestaduais.Value = datas.SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsSt);
                    // This total is also always written as zero.
                    _valorIcmsAntecipacaoTributaria.Value = 0d;
                    _valorIsentasNaoTributadasIcms.Value = datas.Sum(c => c.ValorIcsmIsentas);
                    _valorOutrasIcms.Value = datas.Sum(c => c.ValorIcmsOutras);
                    _valorBaseCalculoIpi.Value = datas.Sum(c => c.BaseIpi);
                    _valorIpi.Value = datas.Sum(c => c.ValorIpi);
                    _valorIsentasIpi.Value = datas.Sum(c => c.ValorIpiIsentas);
                    _valorOutrasIpi.Value = datas.Sum(c => c.ValorIpiOutras);

                    // Writes the line from the current field values, so every field the loop sets
                    // must be assigned before this call.
                    AppendLine(stringBuilder);
                }
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This override cannot build the register from a parent-record key.
            throw new NotSupportedException();
        }
    }
}
