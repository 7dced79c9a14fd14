/*
 * Extension methods over an IContribStore that pick out sales and return movements for each
 * establishment and narrow them further. The three Somente…Movimentos… methods share one loop.
 * ObterEstablecimentos picks the establishments, each establishment's CFOP codes come from
 * CfopsBlocoP or CfopsBlocoPDevolucao by EntityId, and Movimentos is filtered by establishment,
 * non-cancelled status and those CFOPs. The results are concatenated into a List. Later steps can
 * keep movements whose item NCM or activity code matches a configured prefix, keep excluded CFOPs,
 * or filter by CST. CalculoReceita then totals revenue. Queryable results wrap in-memory lists, so
 * later LINQ runs as LINQ to Objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Tipos;


namespace GaldeZa.DI.EFDContribuicoes
{
    public static class ContribuicaoPrevidenciariaExtentions
    {
        /// <summary>
        /// Each establishment's matches are copied into the list by AddRange, so the result is a
        /// snapshot taken when the method runs.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteMovimentosContribuicaoPrevidenciaria(this IContribStore contrinStroe, Estabelecimento filterEstabelecimento = null)
        {
            var movimentoContribs = new List<MovimentoContrib>();
            var estabelecimentos = ObterEstablecimentos(contrinStroe, filterEstabelecimento);
            foreach (var estabelecimento in estabelecimentos)
            {
                // CFOPs are chosen per establishment by matching EntityId to Codigo, so one
                // establishment's CFOPs never select another's movements.
                var cfopsSaidas = contrinStroe.CfopsBlocoP.Where(cfop => cfop.EntityId == estabelecimento.Codigo).Select(c => c.Cfop).ToArray();
                var movimentoContribEstabelecimento = contrinStroe.Movimentos.SomenteEstabelecimento(estabelecimento).SomenteNaoCancelados().SomenteComCfops(cfopsSaidas);
                movimentoContribs.AddRange(movimentoContribEstabelecimento);
            }
            return movimentoContribs.AsQueryable();
        }

        public static IEnumerable<MovimentoContrib> SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(this IContribStore contrinStroe, Estabelecimento filterEstabelecimento = null, bool exluir = true)
        {
            var movimentoContribs = new List<MovimentoContrib>();
            var estabelecimentos = ObterEstablecimentos(contrinStroe, filterEstabelecimento);

            foreach (var estabelecimento in estabelecimentos)
            {
                var cfopDevolucaoEstabelecimento = contrinStroe.CfopsBlocoPDevolucao
                    .Where(c => { return estabelecimento == null || c.EntityId == estabelecimento.Codigo; }).ToList();
                // The Exclude flag is honoured only when exluir is true and the store's indicator
                // is ExclusivoComBaseReceita. For example, CFOPs A (Exclude) and B under that
                // indicator filter by B alone. With exluir false, or any other indicator, both A
                // and B are used.
                var cfopsDevolucao = exluir && contrinStroe.IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.ExclusivoComBaseReceita ?
                    cfopDevolucaoEstabelecimento.Where(c => !c.Exclude).Select(c => c.Cfop).ToArray() :
                    cfopDevolucaoEstabelecimento.Select(c => c.Cfop).ToArray();

                var movimentoContribEstabelecimento = contrinStroe.Movimentos
                    .SomenteEstabelecimento(estabelecimento)
                    .SomenteNaoCancelados()
                    .SomenteComCfops(cfopsDevolucao)
                    .Cast<MovimentoContrib>();

                movimentoContribs.AddRange(movimentoContribEstabelecimento);
            }

            return movimentoContribs;
        }

        /// <summary>
        /// Same selection as SomenteDevolucaoMovimentosContribuicaoPrevidenciaria, but the
        /// collected list is returned as an IQueryable.
        /// </summary>
        public static IQueryable<MovimentoContrib> SomenteDevolucaoMovimentosContribuicaoPrevidenciariaQueryble(this IContribStore contrinStroe, Estabelecimento filterEstabelecimento = null, bool exluir = true)
        {
            var movimentoContribs = new List<MovimentoContrib>();
            var estabelecimentos = ObterEstablecimentos(contrinStroe, filterEstabelecimento);

            foreach (var estabelecimento in estabelecimentos)
            {
                var cfopDevolucaoEstabelecimento = contrinStroe.CfopsBlocoPDevolucao
                    .Where(c => { return estabelecimento == null || c.EntityId == estabelecimento.Codigo; }).ToList();
                var cfopsDevolucao = exluir && contrinStroe.IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.ExclusivoComBaseReceita ?
                    cfopDevolucaoEstabelecimento.Where(c => !c.Exclude).Select(c => c.Cfop).ToArray() :
                    cfopDevolucaoEstabelecimento.Select(c => c.Cfop).ToArray();

                var movimentoContribEstabelecimento = contrinStroe.Movimentos
                    .SomenteEstabelecimento(estabelecimento)
                    .SomenteNaoCancelados()
                    .SomenteComCfops(cfopsDevolucao)
                    .Cast<MovimentoContrib>();

                movimentoContribs.AddRange(movimentoContribEstabelecimento);
            }

            return movimentoContribs.AsQueryable();
        }

        private static IEnumerable<Estabelecimento> ObterEstablecimentos(IContribStore contrinStroe, Estabelecimento filterEstabelecimento)
        {

            // A null filter means every establishment in the store; otherwise only the given one,
            // wrapped in a one-element list.
            return  filterEstabelecimento == null ? contrinStroe.Estabelecimentos : new List<Estabelecimento> { filterEstabelecimento };
        }

        public static IEnumerable<MovimentoContrib> SomenteAtividadesSujeitas(this IEnumerable<MovimentoContrib> MovimentoContribs, IContribStore contribStore)
        {
            // Union lists Items before ItemsNaoListadosRegistro0200, and GroupBy keeps source
            // order, so First prefers the Items entry when both sources share an Item code. The
            // list ends up with one entry per Item code.
            var items = contribStore.Items.Union(contribStore.ItemsNaoListadosRegistro0200).GroupBy(c => c.Item).Select(x => x.First()).ToList();

            // Inner join: a movement is kept only when an item has both the same Item and the same
            // Computador, and movements with no such item are dropped.
            var MovimentoContribsSujeitosAvaliacao = from m in MovimentoContribs
                                                     join i in items
                                                     on new { m.Item, m.Computador } equals new { i.Item, i.Computador }
                                                     select new { m, i };

            // Deferred query: it keeps a movement when the item's normalized Ncm or
            // CodigoAtividadeEconomica starts with any entry of NcmAtividadeSujeitas. The store is
            // read when the result is enumerated, not when this method returns.
            return (from a in MovimentoContribsSujeitosAvaliacao
                    where contribStore.NcmAtividadeSujeitas.Any(c => { return a.i.Ncm.NoSimbols().NoSpaces().StartsWith(c) || a.i.CodigoAtividadeEconomica.NoSimbols().NoSpaces().StartsWith(c); })
                    select a.m);
        }

        public static IQueryable<MovimentoContrib> SomenteAtividadesNaoSujeitas(this IQueryable<MovimentoContrib> MovimentoContribs, IContribStore contribStore)
        {
            var movimentoContribs = new List<MovimentoContrib>();
            // Grouping by Entidade lets each group be matched against the CfopsBlocoP entries
            // whose EntityId equals that key.
            var movimentoContribsPorEstbelecimento = MovimentoContribs.GroupBy(c => c.Entidade);
            foreach (var movimentoContribEntidade in movimentoContribsPorEstbelecimento)
            {
                // Outside ExclusivoComBaseReceita an empty list is used, so the CFOP filter gets
                // no codes. Otherwise it gets that entity's CfopsBlocoP entries flagged Exclude.
                var cfopsBlocoPNaoSujeitas = (contribStore.IndicadorIncidenciaPeriodoReceitaBruta != IndicadorIncidenciaPeriodoReceitaBrutaEnum.ExclusivoComBaseReceita ?
                                              new List<BlocPCfops>() :
                                              contribStore.CfopsBlocoP.Where(c => { return c.EntityId == movimentoContribEntidade.Key && c.Exclude; }));

                var MontimentosNotSujeitosComEstabelecimento = movimentoContribEntidade
                                                      .AsQueryable()
                                                      .SomenteComCfops(cfopsBlocoPNaoSujeitas.Select(c => c.Cfop).ToArray()).Cast<MovimentoContrib>();
                movimentoContribs.AddRange(MontimentosNotSujeitosComEstabelecimento);
            }

            return movimentoContribs.AsQueryable();
        }

        public static decimal CalculoReceita(this IEnumerable<MovimentoContrib> movimentoContribs)
        {

            // Revenue per movement is ValorContabil minus ValorIPI minus ValorICMSSt, for example
            // 1000 − 50 − 30 = 920, summed over all movements. An empty sequence sums to 0.
            return movimentoContribs.Sum(movimentoContrib =>
             {
                 return movimentoContrib.ValorContabil - movimentoContrib.ValorIPI - movimentoContrib.ValorICMSSt;
             });

        }

        public static IEnumerable<MovimentoContrib> SomenteComCst(this IEnumerable<MovimentoContrib> movimentos, params string[] csts)
        {
            // A movement matches if either its COFINS CST or its PIS CST is in the list. With no
            // csts passed, nothing matches.
            return movimentos.Where(c => csts.Contains(c.CstCOFINS) || csts.Contains(c.CstPis));
        }
    }
}
