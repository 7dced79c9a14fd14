/*
 * For each Z reduction in the store, writes D390 lines that summarise that reduction's outgoing
 * movements of the listed models. It then passes the same ungrouped movements to the child
 * records, so each reduction's children follow its own summary lines. Movements are grouped by
 * CST, CFOP, ICMS rate and observation, and values are summed per group. The three ISSQN fields
 * are always written as zero.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.DI.Sped.Extentions;

    public class RegistroD390 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        /// <summary>
        /// _valorOper is registered before the ISSQN fields and carries the ValorContabil sum,
        /// while _valorBaseIcms carries the BaseIcms sum.
        /// </summary>
        private readonly Numerico _valorOper = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorBaseIssqn = new Numerico("VL_BC_ISSQN", 18, false, false, 2);
        private readonly Numerico _aliqIssqn = new Numerico("ALIQ_ISSQN", 6, false, false, 2);
        private readonly Numerico _valorIssqn = new Numerico("VL_ISSQN", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false, false, null);

        private static readonly string[] ModelosRegistroD390 = { "2E", "13", "14", "15", "16" };

        public RegistroD390(IFiscalStore fiscalStore) : base("D390")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOper);
            AddField(_valorBaseIssqn);
            AddField(_aliqIssqn);
            AddField(_valorIssqn);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_codObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var reducao in _fiscalStore.ReducoesZ)
            {
                var movimentos = _fiscalStore.Movimentos.SomenteReducaoZ(reducao)
                    .SomenteSaidas()
                    .SomenteModelos(ModelosRegistroD390)
                    .ToList();

                // Example: two movements with CST 000, CFOP 5102, rate 18 and the same
                // observation, with ValorContabil 100 and 50 and ICMS 18 and 9, give one line with
                // _valorOper 150 and _valorIcms 27.
                var movimentosAgrupados = movimentos.GroupBy(c => new { c.CstIcms, c.Cfop, c.AliqIcms, c.Oberservacao });

                foreach (var movimentoAgrupado in movimentosAgrupados)
                {
                    _cstIcms.Value = movimentoAgrupado.Key.CstIcms;
                    _cfop.Value = movimentoAgrupado.Key.Cfop;
                    _aliqIcms.Value = movimentoAgrupado.Key.AliqIcms;
                    _valorOper.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                    _valorBaseIssqn.Value = 0m;
                    _aliqIssqn.Value = 0m;
                    _valorIssqn.Value = 0m;
                    _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                    _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                    _codObs.Value = movimentoAgrupado.Key.Oberservacao;

                    AppendLine(stringBuilder);
                }

                // This call runs even when the reduction had no matching movements, and the
                // children then get an empty list. ToList above lets the grouping and this call
                // reuse one materialised list.
                RegistroFilhos.Append(stringBuilder, movimentos);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
