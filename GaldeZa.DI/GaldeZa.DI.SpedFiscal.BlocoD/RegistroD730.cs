/*
 * Builds D730 lines from fiscal movements of models 62, 21 and 22. The movements are grouped per
 * document (ObjType, DocEntry) and per CST, CFOP, aliquot and observation code. Each group fills
 * every field object and writes one line, and the lines of its child registers for the same
 * movements follow it. The field objects are reused, so each group overwrites all of their values
 * before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD730 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// REGISTRO DE NOTAS FISCAIS DE SERVIÇOS DE COMUNICAÇÃO (CÓDIGOS 21 E 22)
        /// </summary>
        /// <param name="fiscalStore"></param>
        public RegistroD730(IFiscalStore fiscalStore)
            : base("D730")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        /// <summary>
        /// Child registers that receive each group's movements; this must be assigned before the
        /// list overload of Append runs.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        #region Ctor

        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);

        #endregion

        /// <summary>
        /// The params overload is not supported; only the list overload writes lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }
        private static readonly string[] ModelosRegistroD730 = { "62", "21", "22" };

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Movements with an empty CST are dropped before grouping, so each group is non-empty
            // and every member has a CST; that is why movimento below is never null.
            var movimentosGroupByCstIcms = movimentos.SomenteModelos(ModelosRegistroD730)
                .Where(x => !string.IsNullOrEmpty(x.CstIcms))
                .GroupBy(c => new
                {
                    c.ObjType,
                    c.DocEntry,
                    c.CstIcms,
                    c.Cfop,
                    c.AliqIcms,
                    c.CodObservacaoLancamentoFiscal,
                });
            foreach (var cfopGroupByCstIcms in movimentosGroupByCstIcms)
            {
                // Movements classified under 590 are kept apart; the others count only when their
                // ICMS base is positive and a classification is present.
                var movimentosConsiderados = cfopGroupByCstIcms
                    .Where(
                        m => !string.IsNullOrEmpty(m.CstIcms) && m.BaseIcms > 0 && m.CodClassificacaoItem != null &&
                             !m.CodClassificacaoItem.StartsWith("590"))
                    .ToList();

                var movimentosOutrasPartes = cfopGroupByCstIcms
                    .Where(
                        m =>
                            !string.IsNullOrEmpty(m.CstIcms) && m.CodClassificacaoItem != null &&
                            m.CodClassificacaoItem.StartsWith("590"))
                    .ToList();

                var movimento = cfopGroupByCstIcms.FirstOrDefault(m => !string.IsNullOrEmpty(m.CstIcms));
                var baseIcmsOutrasPartes = Math.Abs(movimentosOutrasPartes.Sum(m => m.BaseIcms));
                var aliqIcms = movimento != null ? movimento.AliqIcms : 0;
                // The 590 total is subtracted as an absolute value whatever its sign: considered
                // bases 100 and 50 with a 590 base of -20 give 150 - 20 = 130.
                var baseIcms = movimentosConsiderados.Sum(c => c.BaseIcms) - baseIcmsOutrasPartes;

                var cstIcms = movimento != null ? movimento.CstIcms : string.Empty;
                _cstIcms.Value = cstIcms;
                _cfop.Value = movimento?.Cfop ?? string.Empty;
                _aliqIcms.Value = aliqIcms;
                // VL_OPR sums ValorContabil over the whole group, including 590 movements and
                // those with a zero base.
                _valorOperacao.Value = cfopGroupByCstIcms.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = baseIcms;
                // ICMS is recomputed from base and aliquot, not summed: base 130 at aliquot 18
                // gives 130 * 0.18 = 23.4.
                _valorIcms.Value = baseIcms * (aliqIcms / 100);
                // The CST field already holds the raw value; the trimmed value serves only the
                // 20/70 test. Substring(1, 3) needs at least four characters: "0.20" becomes
                // ".20", then "20".
                if (cstIcms != string.Empty)
                {
                    cstIcms = cfopGroupByCstIcms.First().CstIcms.Substring(1, 3).Replace(".", "");
                }

                if (cstIcms == "20" || cstIcms == "70")
                {
                    _valorReducaoBaseIcms.Value = cfopGroupByCstIcms.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                }
                else
                {
                    _valorReducaoBaseIcms.Value = 0;
                }

                _codObs.Value = cfopGroupByCstIcms.Key.CodObservacaoLancamentoFiscal;

                // The parent line is written before its children, which receive only this group's
                // movements.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, cfopGroupByCstIcms.ToList());
            }
        }

        #region Extensibilidade

        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOperacao);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        #endregion
    }
}
