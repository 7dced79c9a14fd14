/*
 * Builds D760 lines from output movements whose model is in RegistroD750.ModeloRegistroD750 and
 * whose FinalidadeDoc is "0". It groups them by CST, aliquot and observation code across
 * documents. Each group writes one line and then the lines of its child registers. The
 * 590-classified movements reduce the base and operation value. Only the list overload writes; the
 * params overload throws.
 */
using GaldeZa.DI.Sped.Campos;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Extentions;
using System;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD760 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Child registers that receive each group's movements; this must be set before the list
        /// overload runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        public RegistroD760(IFiscalStore fiscalStore)
            : base("D760")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        #region Ctor
        readonly NumericoCodigoIdentificacao CST_ICMS = new NumericoCodigoIdentificacao("CST_ICMS", 3);
        readonly NumericoCodigoIdentificacao CFOP = new NumericoCodigoIdentificacao("CFOP", 4);
        readonly Numerico ALIQ_ICMS = new Numerico("ALIQ_ICMS", 6);
        readonly Numerico _valorOperacao = new Numerico("VL_OPR", 19, true);
        readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18);
        readonly Numerico _icms = new Numerico("VL_ICMS", 18);
        readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18);
        readonly Alpha _codObs = new Alpha("COD_OBS", 6);
        #endregion

        private void AddFields()
        {
            AddField(CST_ICMS);
            AddField(CFOP);
            AddField(ALIQ_ICMS);
            AddField(_valorOperacao);
            AddField(_baseIcms);
            AddField(_icms);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Neither document nor CFOP is in the key, so movements with different CFOPs share a
            // line, and the CFOP comes from the group's first movement.
            var notasGroupByCstIcms = movimentos.SomenteModelos(RegistroD750.ModeloRegistroD750)
                .Where(x => x.FinalidadeDoc == "0")
                .SomenteSaidas()
                .Where(c => !string.IsNullOrEmpty(c.CstIcms))
                .GroupBy(c => new
                {
                    c.CstIcms,
                    c.AliqIcms,
                    c.CodObservacaoLancamentoFiscal,
                });



            foreach (var notaGroupByCstIcms in notasGroupByCstIcms)
            {
                var movimentosConsiderados = notaGroupByCstIcms
                    .Where(
                        m => !string.IsNullOrEmpty(m.CstIcms) && m.BaseIcms > 0 && m.CodClassificacaoItem != null &&
                             !m.CodClassificacaoItem.StartsWith("590"))
                    .ToList();

                var movimentosOutrasPartes = notaGroupByCstIcms
                    .Where(m => !string.IsNullOrEmpty(m.CstIcms) &&
                                !string.IsNullOrEmpty(m.CodClassificacaoItem) &&
                                m.CodClassificacaoItem.StartsWith("590"))
                    .ToList();

                var movimento = notaGroupByCstIcms.FirstOrDefault(m => !string.IsNullOrEmpty(m.CstIcms));
                var baseIcmsOutrasPartes = Math.Abs(movimentosOutrasPartes.Sum(m => m.BaseIcms));
                // The absolute 590 base is subtracted from the positive bases of the other
                // movements, as in D730.
                var baseIcms = movimentosConsiderados.Sum(c => c.BaseIcms) - baseIcmsOutrasPartes;

                var cstIcms = notaGroupByCstIcms.Key.CstIcms;
                CST_ICMS.Value = cstIcms;
                CFOP.Value = movimento?.Cfop ?? string.Empty;
                ALIQ_ICMS.Value = notaGroupByCstIcms.Key.AliqIcms;
                // VL_OPR is the book value of the considered movements, plus the other and exempt
                // ICMS of the whole group, minus the 590 base: 1000 + 50 - 100 = 950.
                _valorOperacao.Value =
                    movimentosConsiderados.Sum(c => c.ValorContabil) +
                    notaGroupByCstIcms.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas) - baseIcmsOutrasPartes;
                _baseIcms.Value = baseIcms;
                // ICMS is summed from the movements, 590 ones included, and is not recomputed from
                // the aliquot.
                _icms.Value = movimentosConsiderados.Sum(c => c.ValorIcms) +
                              movimentosOutrasPartes.Sum(c => c.ValorIcms);

                // The raw CST key is compared, so only a CST exactly equal to "20" or "70" fills
                // the reduced base.
                if (cstIcms == "20" || cstIcms == "70")
                {
                    _valorReducaoBaseIcms.Value = notaGroupByCstIcms.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                }
                else
                {
                    _valorReducaoBaseIcms.Value = 0;
                }

                _codObs.Value = notaGroupByCstIcms.Key.CodObservacaoLancamentoFiscal;

                AppendLine(stringBuilder);
                // The children receive every movement of the group, including those left out of
                // the sums above.
                RegistroFilhos.Append(stringBuilder, notaGroupByCstIcms.ToList());



            }

        }
        private static readonly string[] ModelosRegistroD760 = { "62" };
    }
}
