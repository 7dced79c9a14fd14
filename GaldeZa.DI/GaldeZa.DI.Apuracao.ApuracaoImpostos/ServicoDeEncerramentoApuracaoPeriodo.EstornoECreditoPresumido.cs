/*
 * Builds ICMS adjustment entries when a tax period is closed. There are two kinds: a reversal of
 * entry credits in proportion to incentivized sales, and presumed-credit adjustments. Both paths
 * pick the configured adjustment movements for the entity and the store's tax whose validity date
 * is on or before the period start, in validity-date order. The reversal path works out a revenue
 * ratio from CFOP settings and applies it to grouped entry documents. It adds each adjustment to
 * the store's in-memory list and saves all of them in one batch. The presumed-credit path sends
 * each movement to a grouped or per-product handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Infra;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Returns without doing anything when the entity has no reversal movements of category
        /// EstornoCreditoOperacoesIncentivadas in effect at the period start.
        /// </summary>
        private void GerarAjusteEstornoCreditoComprasIndustrializacaoSC(IApuracaoStore apuracaoStore, int entidadeid)
        {
            int impostoIcmsId = apuracaoStore.ImpostoId;

            string ufEstabelecimento = apuracaoStore.Estabelecimento.UF;

            // Ordering by validity date matters later: when two movements produce the same
            // document key, the earlier-dated movement creates the adjustment and the later one is
            // skipped.
            var movCreditoCompras = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeid 
                                                                                && c.ImpostoId == impostoIcmsId 
                                                                                && c.CatImposto == TipoImpostoEnum.EstornoCreditoOperacoesIncentivadas.To<int>() 
                                                                                && c.DataVigencia <= apuracaoStore.DataInicio).OrderBy(c => c.DataVigencia);


            if (!movCreditoCompras.Any())
            {
                return;
            }

            AjusteEstornoCreditoComprasIndustrializacao(apuracaoStore, ufEstabelecimento, movCreditoCompras);
        }

        private void AjusteEstornoCreditoComprasIndustrializacao(IApuracaoStore apuracaoStore,
                                                                            string ufEstabelecimento,
                                                                            IOrderedEnumerable<MovimentoAjusteVinculado> movCreditoCompras)
        {

            var cfops = DBTaxOne.GetAll<BlocPCfops>().Where(c => c.EntityId == apuracaoStore.EntidadeId);

            // CFOPs flagged SalesProduction count toward incentivized revenue. Every configured
            // CFOP of the entity counts toward total revenue.
            var cfopsIcentivados = cfops.Where(c => c.SalesProduction).Select(c => c.Cfop).ToArray();

            var cfopsFaturamentoTotal = cfops.Select(c => c.Cfop).ToArray();

            // An empty CFOP list disables the CFOP filter, so every non-cancelled outgoing
            // movement counts toward the total.
            var faturamentoTotal =
                apuracaoStore
                    .Movimentos
                    .SomenteSaidas()
                    .SomenteNaoCancelados()
                    .Where(x => cfopsFaturamentoTotal == null || !cfopsFaturamentoTotal.Any() || cfopsFaturamentoTotal.Contains(x.Cfop))
                    .Sum(x => x.ValorContabil);

            // Incentivized revenue also requires a CST that starts with Consts.CstIncentivado. If
            // no CFOP is flagged, outgoing movements of any CFOP qualify on CST alone.
            var receitaIncentivoFiscal =
                apuracaoStore
                    .Movimentos
                    .SomenteSaidas()
                    .SomenteNaoCancelados()
                    .Where(x => cfopsIcentivados == null || !cfopsIcentivados.Any() || cfopsIcentivados.Contains(x.Cfop))
                    .Where(x => x.CstIcms.StartsWith(Consts.CstIncentivado))
                    .Sum(x => x.ValorContabil);

            // The ratio is truncated, not rounded, to four decimals. For example, 250 / 600 =
            // 0.416666…, times 10000 is 4166.66, truncated to 4166, giving 0.4166. Zero total
            // revenue gives a ratio of 0, so every adjustment value becomes 0 instead of dividing
            // by zero.
            var percentualProporcao = faturamentoTotal != 0 ?
                Math.Truncate(receitaIncentivoFiscal / faturamentoTotal * 10000) / 10000 : 0;

            // 0.4166 prints as "41.66%" with the current culture's decimal separator. The text is
            // appended to each adjustment's complement.
            var percentualImprimir = string.Format("{0:F2}%", percentualProporcao * 100);

            // Only non-cancelled entries carrying ICMS can be reversed. If there are none, nothing
            // is built or saved, even when reversal movements exist.
            var entradas =
                apuracaoStore
                   .Movimentos
                   .SomenteEntradas()
                   .SomenteNaoCancelados()
                   .Where(x => x.ValorIcms > 0);

            if (!entradas.Any())
            {
                return;
            }

            // The key set is shared across all movements, so each document/CFOP/utilization/item
            // combination receives at most one reversal in this run.
            var _ajusteApuracaoMovimentoLista = new HashSet<(int DocEntry, string Cfop, int Utilizacao, string Item)>();
            var _listaPersistirEmLote = new List<AjusteApuracaoMovimento>();

            foreach (var movCreditoCompra in movCreditoCompras)
            {
                // Each movement narrows its own copy of the entry query. It filters by utilization
                // only when CodigoUtilizacao is non-zero, and by CFOP only when a CFOP is set.
                var __entradas = entradas;

                if (movCreditoCompra.CodigoUtilizacao != 0)
                {
                    __entradas = __entradas.Where(c => c.Utilizacao == movCreditoCompra.CodigoUtilizacao).ToList();
                }

                if (movCreditoCompra.CFOP.Any())
                {
                    __entradas = __entradas.Where(c => c.Cfop == movCreditoCompra.CFOP).ToList();
                }

                // Document and object type are always part of the grouping key. CFOP and
                // utilization join the key only when the movement filters on them, and the item
                // joins only when Agrupa is false. Tax amounts are summed, while descriptive
                // fields and rates come from the group's first line. For example, a three-item
                // document with Agrupa true and no filters gives one group whose ICMS is the sum
                // of the three lines.
                var documentosEntradaGrupo = __entradas.GroupBy(m => new
                {
                    m.DocEntry,
                    m.ObjType,
                    Cfop = movCreditoCompra.CFOP.Any() ? m.Cfop : string.Empty,
                    Utilizacao = movCreditoCompra.CodigoUtilizacao != 0 ? m.Utilizacao : 0,
                    Item = movCreditoCompra.Agrupa ? string.Empty : m.ItemCode,
                }).Select(g => new
                {
                    g.First().DocLanc,
                    g.Key.ObjType,
                    g.First().IndicadorOperacao,
                    g.First().Entidade,
                    g.Key.DocEntry,
                    g.First().Model,
                    g.First().SeriesStr,
                    g.First().SubStr,
                    g.First().Serial,
                    g.First().ChaveNfe,
                    g.Key.Cfop,
                    BaseIcms = g.Sum(m => m.BaseIcms),
                    g.First().AliqIcms,
                    ValorIcms = g.Sum(m => m.ValorIcms),
                    BaseIcmsPresumido = g.Sum(m => m.BaseIcmsPresumido),
                    g.First().AliqIcmsPresumido,
                    ValorIcmsPresumido = g.Sum(m => m.ValorIcmsPresumido),
                    g.Key.Utilizacao,
                    g.First().IndCreditoEst,
                    g.Key.Item
                }).ToList();

                // The SEFAZ code depends only on the movement's adjustment code and the UF, so it
                // is resolved once per movement.
                string _CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movCreditoCompra.CodAjusteId, ufEstabelecimento);


                foreach (var documentoGrupo in documentosEntradaGrupo)
                {
                    // The key repeats the grouping key but leaves out ObjType. Two groups with the
                    // same DocEntry and different object types therefore count as one, and only
                    // the first is kept.
                    var key = (documentoGrupo.DocEntry, (movCreditoCompra.CFOP.Any() ? documentoGrupo.Cfop : string.Empty), (movCreditoCompra.CodigoUtilizacao != 0 ? documentoGrupo.Utilizacao : 0), movCreditoCompra.Agrupa ? string.Empty : documentoGrupo.Item);

                    if (_ajusteApuracaoMovimentoLista.Contains(key))
                        continue;


                    // The value is the group's ICMS times the truncated ratio, rounded to two
                    // decimals with the default midpoint rounding to even. For example, 1000.00 ×
                    // 0.4166 = 416.60. The entry is marked as an incoming operation originating
                    // from an adjustment movement.
                    AjusteApuracaoMovimento _ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                    {
                        Entidade = apuracaoStore.EntidadeId,
                        Imposto = apuracaoStore.ImpostoId,
                        PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                        UF = ufEstabelecimento,
                        DataDocumento = documentoGrupo.DocLanc,
                        ObjType = documentoGrupo.ObjType,
                        DocEntry = documentoGrupo.DocEntry,
                        Serie = documentoGrupo.SeriesStr,
                        ModeloFiscal = documentoGrupo.Model,
                        SubSerie = documentoGrupo.SubStr,
                        NumeroDocumento = documentoGrupo.Serial.To<string>(),
                        ChaveAcesso = documentoGrupo.ChaveNfe,
                        BaseImposto = documentoGrupo.BaseIcms,
                        AliqImposto = documentoGrupo.AliqIcms,
                        Item = documentoGrupo.Item,
                        Valor = Math.Round(documentoGrupo.ValorIcms * percentualProporcao, 2),
                        AjusteApuracao = movCreditoCompra.CodAjusteId.To<string>(),
                        Complemento = movCreditoCompra.Complemento + " " + percentualImprimir,
                        IndApuracaoICMSid = movCreditoCompra.IndicadorApuracaoICMSid,
                        IndicadorOperacao = IndicadorOperacaoEnum.Entrada.To<int>(),
                        NumeroDeclaracao = movCreditoCompra.NumeroDeclaracao,
                        CodigoAjusteSefaz = _CodigoAjusteSefaz,
                        OrigemMovimentoAjuste = true,
                        TipoImposto = 1
                    };

                    // Adding to the store makes the adjustment visible to later closing steps in
                    // the same run. The key is recorded only after the entry has been built.
                    _listaPersistirEmLote.Add(_ajusteApuracaoMovimento);
                    apuracaoStore.AjusteDaApuracaoMov.Add(_ajusteApuracaoMovimento);
                    _ajusteApuracaoMovimentoLista.Add(key);
                }
            }
            // A single batch insert runs after all movements are processed. It may receive an
            // empty array when every group was filtered out or already keyed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(_listaPersistirEmLote.ToArray());
        }

        /// <summary>
        /// Unlike the reversal path, there is no early return: with no presumed-credit movements,
        /// the dispatch loop simply does nothing.
        /// </summary>
        private void GerarAjusteCreditoPresumido(IApuracaoStore _ApuracaoStore, int entidadeid)
        {
            int impostoIcmsId = _ApuracaoStore.ImpostoId;
            int apuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;

            string ufEstabelecimento = _ApuracaoStore.Estabelecimento.UF;

            var movCreditoPresumido = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeid
                                                                                && c.ImpostoId == impostoIcmsId
                                                                                && c.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>()
                                                                                && c.DataVigencia <= _ApuracaoStore.DataInicio).OrderBy(c => c.DataVigencia);

            // This is a case-sensitive comparison with "SP". It throws if the establishment's UF
            // is null.
            var entidadeEhDeSaoPaulo = _ApuracaoStore.Estabelecimento.UF.Equals("SP");

            AjusteCreditoPresumido(_ApuracaoStore, entidadeid, ufEstabelecimento, movCreditoPresumido, entidadeEhDeSaoPaulo);
        }

        private void AjusteCreditoPresumido(IApuracaoStore _ApuracaoStore,
                                                   int entidadeid,
                                                   string ufEstabelecimento,
                                                   IOrderedEnumerable<MovimentoAjusteVinculado> movCreditoPresumido,
                                                   bool entidadeEhDeSaoPaulo)
        {
            // Only sub-apuration indicators with a positive PercCreditoEstimulo count. The query
            // is lazy and is re-evaluated on each Contains call below.
            var indicadoresSubApuracao = _ApuracaoStore.IndicadorApuracao.Where(c => c.PercCreditoEstimulo > 0).Select(c => c.Id);

            // These are presumed-credit movements linked to those incentive indicators. Only
            // whether any exist is used, and that is checked inside the loop.
            var movCredPresuImpostoVinculado = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeid
                                                                                && c.ImpostoId == _ApuracaoStore.ImpostoId
                                                                                && indicadoresSubApuracao.Contains(c.IndicadorApuracaoICMSid)
                                                                                && c.CatImposto == TipoImpostoEnum.ICMSCreditoPresumido.To<int>()
                                                                                && c.DataVigencia <= _ApuracaoStore.DataInicio);
            foreach (var movCredPresu in movCreditoPresumido)
            {
                // For SC establishments, a movement with IndOperacao 1 is skipped whenever any
                // incentive-linked presumed-credit movement exists, including that movement
                // itself.
                if (movCredPresu.IndOperacao == 1 && movCredPresuImpostoVinculado.Any() && ufEstabelecimento == "SC")
                    continue;

                // Agrupa decides which handler receives the movement. Each movement goes to
                // exactly one of the two.
                if (movCredPresu.Agrupa)
                {
                    AjusteCreditoPresumidoAgrupado(_ApuracaoStore, entidadeid, ufEstabelecimento, movCredPresu, entidadeEhDeSaoPaulo);
                }
                else
                {
                    AjusteCreditoPresumidoPorProduto(_ApuracaoStore, entidadeid, ufEstabelecimento, movCredPresu, entidadeEhDeSaoPaulo);
                }
            }
        }
    }
}
