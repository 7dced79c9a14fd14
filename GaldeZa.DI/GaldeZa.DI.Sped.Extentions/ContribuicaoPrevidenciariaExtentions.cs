/*
 * Selects the Movimento records used for the contribution figures from an IContribStore and totals
 * their revenue. For each establishment (all of the store's, or only the one passed in), it keeps
 * the movements of that establishment that are not cancelled and whose CFOP is configured for it
 * in the store's CfopsBlocoP or CfopsBlocoPDevolucao lists. Further filters narrow a movement
 * sequence by item NCM or activity-code prefixes, or by CFOPs flagged Exclude. CalculoReceita then
 * sums the revenue of whatever sequence it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Sped.Extentions
{
    public static class ContribuicaoPrevidenciariaExtentions
    {
        /// <summary>
        /// Builds the result eagerly, one establishment at a time. For each one, the CFOP codes are
        /// those CfopsBlocoP entries whose EntityId equals the establishment's Codigo, and they are
        /// turned into an array before filtering.
        /// </summary>
        public static IEnumerable<Movimento> SomenteMovimentosContribuicaoPrevidenciaria(this IContribStore contrinStroe, Estabelecimento filterEstabelecimento = null)
        {
            var retorno = new List<Movimento>();
            // A null filter visits every establishment in the store. Otherwise only the given
            // establishment is visited, whether or not it is in the store's list.
            foreach (var estabelecimento in ObterEstablecimentos(contrinStroe, filterEstabelecimento))
            {
                var cfops = contrinStroe
                    .CfopsBlocoP.Where(cfop => cfop.EntityId == estabelecimento.Codigo)
                    .Select(c => c.Cfop).ToArray();

                var movimentos = contrinStroe.Movimentos.SomenteEstabelecimento(estabelecimento)
                    .SomenteNaoCancelados()
                    .SomenteComCfops(cfops);

                retorno.AddRange(movimentos);
            }

            return retorno;
        }

        /// <summary>
        /// exluir only has an effect when IndicadorIncidenciaPeriodoReceitaBruta is
        /// ExclusivoComBaseReceita. In that case, devolution CFOP entries flagged Exclude are
        /// dropped; in every other case all of the establishment's devolution CFOPs are used.
        /// </summary>
        public static IEnumerable<Movimento> SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(this IContribStore contrinStroe, Estabelecimento filterEstabelecimento = null, bool exluir = true)
        {
            var retorno = new List<Movimento>();
            foreach (var estabelecimento in ObterEstablecimentos(contrinStroe, filterEstabelecimento))
            {
                // The estabelecimento == null test makes a null entry in Estabelecimentos match
                // every devolution CFOP entry, which the non-devolution method does not do.
                var cfopD = contrinStroe.CfopsBlocoPDevolucao.Where(c => estabelecimento == null || c.EntityId == estabelecimento.Codigo).ToList();
                // Example: with entries {A, Exclude=false} and {B, Exclude=true}, exluir true and
                // the indicator ExclusivoComBaseReceita give only A. With exluir false, or any
                // other indicator, both A and B are kept.
                var cfops = (exluir
                             && contrinStroe.IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.ExclusivoComBaseReceita
                                ? cfopD.Where(c => !c.Exclude).Select(c => c.Cfop).ToArray()
                                : cfopD.Select(c => c.Cfop).ToArray());

                var movimentos = contrinStroe.Movimentos.SomenteEstabelecimento(estabelecimento)
                    .SomenteNaoCancelados()
                    .SomenteComCfops(cfops);

                retorno.AddRange(movimentos);
            }

            return retorno;
        }

        /// <summary>
        /// Returns the store's own collection when no filter is given, otherwise a one-element list
        /// holding the filter.
        /// </summary>
        private static IEnumerable<Estabelecimento> ObterEstablecimentos(IContribStore contrinStroe, Estabelecimento filterEstabelecimento)
        {
            if (filterEstabelecimento == null)
            {
                return contrinStroe.Estabelecimentos;
            }

            return new List<Estabelecimento>() {filterEstabelecimento};
        }

        /// <summary>
        /// Inner-joins each movement to its item on the pair (item code, establishment), so
        /// movements without a matching item are dropped. A movement matching several items appears
        /// once per match. Items and ItemsNaoListadosRegistro0200 are merged with Union, which
        /// removes duplicates by the item type's equality. The returned query is lazy, so
        /// NcmAtividadeSujeitas is read when the result is enumerated.
        /// </summary>
        public static IEnumerable<Movimento> SomenteAtividadesSujeitas(this IEnumerable<Movimento> movimentos,
            IContribStore contribStore)
        {
            var itens = contribStore
                .Items
                .Union(contribStore.ItemsNaoListadosRegistro0200)
                .ToList();

            // A pair is kept when the item's CodigoNcm or CodigoAtividadeEconomica, after
            // NoSimbols and NoSpaces, starts with any prefix in NcmAtividadeSujeitas.
            var query = movimentos
                .Join(itens,
                    m => new { Codigo = m.Item, Estabelecimento = m.Entidade },
                    i => new { Codigo = i.Codigo, Estabelecimento = i.EstabelecimentoId },
                    (m, i) => new { m, i })
                .Where(a => contribStore.NcmAtividadeSujeitas.Any(c =>
                    a.i.CodigoNcm.NoSimbols().NoSpaces().StartsWith(c)
                    || a.i.CodigoAtividadeEconomica.NoSimbols().NoSpaces().StartsWith(c))
                )
                .Select(a => a.m);


            return query;
        }

        /// <summary>
        /// Groups the movements by Entidade and filters each group by the CFOPs of that entity's
        /// CfopsBlocoP entries flagged Exclude. Those CFOPs are looked up only when the indicator
        /// is ExclusivoComBaseReceita.
        /// </summary>
        public static IEnumerable<Movimento> SomenteAtividadesNaoSujeitas(this IEnumerable<Movimento> movimentos,
            IContribStore contribStore)
        {
            var retorno = new List<Movimento>();

            foreach (var movimentoEntidade in movimentos.GroupBy(c => c.Entidade))
            {
                // For any other indicator, an empty BindingList stands in, so SomenteComCfops
                // receives an empty CFOP array for every group.
                var todasCfops =
                    (contribStore.IndicadorIncidenciaPeriodoReceitaBruta !=
                     IndicadorIncidenciaPeriodoReceitaBrutaEnum.ExclusivoComBaseReceita
                        ? new BindingList<BlocPCfops>()
                        : contribStore
                            .CfopsBlocoP.Where(c => c.EntityId == movimentoEntidade.Key && c.Exclude));

                var cfops = todasCfops.Select(c => c.Cfop).ToArray();
                var resultado = movimentoEntidade.SomenteComCfops(cfops);

                retorno.AddRange(resultado);
            }

            return retorno;
        }

        /// <summary>
        /// Revenue per movement is ValorContabil minus ValorIpi minus ValorIcmsSt. For example,
        /// 1000, 50 and 30 give 920. An empty sequence sums to 0.
        /// </summary>
        public static decimal CalculoReceita(this IEnumerable<Movimento> movimentos)
        {
            return movimentos.Sum(movimento =>
                movimento.ValorContabil
                - movimento.ValorIpi
                - movimento.ValorIcmsSt);
        }
    }
}
