/*
 * Decides whether block M has movements for register M400 and builds the aggregated movements for
 * M800, both from an IContribStore. For M400, the store's incidence, cumulative-regime and C100
 * indicators select which movement source is filtered: the plain movements, or the cash receipts
 * when the regime is cumulative with consolidated cash. The result is true when at least one item
 * survives the filters. For M800, movements are reduced to one total per account and COFINS CST
 * pair.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public static class BlocoMExtentions
    {
        public static bool MovimentosDoRegistroM400(this IContribStore contribStore)
        {
            var result = false;

            if ((contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                 contribStore.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada) &&
                contribStore.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
            {
                result = contribStore.Movimentos
                    .SomenteNaoCancelados()
                    .SomenteContribuicaoSocial()
                    .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                    .GroupBy(c => new {c.CstPis, c.AccountCode}).Any();
            }
            else
            {
                // This is the only branch that reads MovimentoReceitaCaixa; it keeps items by CST
                // alone, with no cancelled or contribution filter, and groups by AcctCode instead
                // of AccountCode.
                if (contribStore.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                    contribStore.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
                {
                    result = contribStore.MovimentoReceitaCaixa
                        .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                        .GroupBy(m => new { m.CstPis, m.AcctCode }).ToList()
                        .Any();
                }
                else
                {
                    result = contribStore.Movimentos
                        .SomenteNaoCancelados()
                        .SomenteContribuicaoSocial()
                        .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                        .GroupBy(c => new { c.CstPis, c.AccountCode }).Any();
                }
            }

            return result;
        }
        /// <summary>
        /// Unlike M400, cancelled movements are not excluded here. The returned Movimento objects
        /// carry only AccountCode, CstCofins and the summed ValorMercadoria; every other property
        /// keeps its default.
        /// </summary>
        public static System.Collections.Generic.List<Sped.Movimento> MovimentosDoRegistroM800(this IContribStore contribStore)
        {
            return contribStore.Movimentos
                .SomenteContribuicaoSocial()
                .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                .Where(c =>
                    c.CstCofins != "05" ||
                    (c.CstCofins == "05" && c.AliqCofins > 0))
                .OrderBy(c => c.CstCofins)
                .GroupBy(x => new
                {
                    x.AccountCode,
                    x.CstCofins
                })
                .Select(c => new Sped.Movimento()
                {
                    AccountCode = c.Key.AccountCode,
                    CstCofins = c.Key.CstCofins,
                    ValorMercadoria = c.Sum(d => d.ValorMercadoria)
                }).ToList();
        }
    }
}
