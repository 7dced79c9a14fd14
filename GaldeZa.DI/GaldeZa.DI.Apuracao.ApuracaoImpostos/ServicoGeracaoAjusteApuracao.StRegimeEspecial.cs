/*
 * Builds ICMS ST adjustment movements for a tax apportionment and selects grouped document items
 * for ICMS ST and FCP adjustments. GerarAjusteApuracaoMovimentoICMSSTRE takes the entry groups
 * from ObterMovimentosEntradaComICMSSTRE and turns each group into one AjusteApuracaoMovimento.
 * Each movement is added to apuracaoStore.AjusteDaApuracaoMov, and all of them are then saved in
 * one batch. The two FCP selectors filter apuracaoStore.Movimentos using the linked adjustment's
 * operation indicator, usage code, CFOP and apportionment type, then group items by document keys.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.Extentions;
using GaldeZa.DI.Impostos.NotaFiscalRetorno.Repositorio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Impostos.Repositorio;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.Impostos;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Tipos;
using GaldeZa.DI.ApuracaoPis;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        private void GerarAjusteApuracaoMovimentoICMSSTRE(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string estado, string codigoSefaz)
        {
            decimal valorAjuste = 0;
            // Each group is one document item: document, series, usage, item and state together
            // form the key.
            var movimentosAgrupados = this.ObterMovimentosEntradaComICMSSTRE(apuracaoStore, movimentoAjusteVinculado);
            var ajusteApuracaos = new List<AjusteApuracaoMovimento>();

            foreach (var agrupado in movimentosAgrupados)
            {
                // The group key is an anonymous type exposed as dynamic, so its fields are
                // resolved at runtime and a missing member fails only when this line runs.
                var movimento = new AjusteApuracaoMovimento()
                {
                    Entidade = apuracaoStore.EntidadeId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    Imposto = apuracaoStore.ImpostoId,
                    UF = estado,
                    OrigemMovimentoAjuste = true,
                    AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString(),
                    ObjType = ((dynamic)agrupado.Key).ObjType,
                    DocEntry = ((dynamic)agrupado.Key).DocEntry,
                    DataDocumento = ((dynamic)agrupado.Key).DocLanc,
                    Serie = ((dynamic)agrupado.Key).SeriesStr,
                    SubSerie = ((dynamic)agrupado.Key).SubStr,
                    NumeroDocumento = ((dynamic)agrupado.Key).Serial.ToString(),
                    ChaveAcesso = agrupado.First().ChaveNfe,
                    Item = ((dynamic)agrupado.Key).Item,
                    Valor = agrupado.Sum(c => c.ValorICMSSTRERetido),
                    BaseImposto = agrupado.Sum(c => c.BaseICMSSTRERetido),
                    AliqImposto = agrupado.Sum(c => c.AliqICMSSTRERetido),
                    OrigemProcessoFiscalId = movimentoAjusteVinculado.OrigemProcesso,
                    ProcessoNumero = movimentoAjusteVinculado.NumeroProcesso,
                    ProcessoComplemento = movimentoAjusteVinculado.DescricaoProcesso,
                    Complemento = movimentoAjusteVinculado.Complemento,
                    TipoImposto = 3,
                    CodigoAjusteSefaz = codigoSefaz,
                };


                valorAjuste += movimento.Valor;

                ajusteApuracaos.Add(movimento);
                // The movement is also added to the store's in-memory list, so later steps on the
                // same store see it without reloading.
                apuracaoStore.AjusteDaApuracaoMov.Add(movimento);
            }

            // One batch insert covers every group; when no group exists, an empty array is passed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajusteApuracaos.ToArray());
        }
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosEntradaComICMSSTRE(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            // Only entry items with a positive retained ICMS ST value and a situation other than
            // "02" are kept, and then the apportionment filter is applied.
            var movimentosAgrupados = apuracaoStore.Movimentos
                .Where(c => c.Situacao != "02" && c.IndicadorOperacao.Equals(IndicadorOperacaoEnum.Entrada) && c.ValorICMSSTRERetido > 0)
                .AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
                .GroupBy(c => new { c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.SubStr, c.SeriesStr, c.Utilizacao, c.Item, c.Estado })
                .ToList();
            // A usage code of 0 means no usage filter. Utilizacao is part of the key, so filtering
            // on the key gives the same result as filtering the items.
            if (movimentoAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosAgrupados = movimentosAgrupados.Where(c => c.Key.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao).ToList();
            }

            return movimentosAgrupados;
        }
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosComICMSAdicionalFCPAgrupados(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            var movimentos = apuracaoStore.Movimentos.Where(c => c.Situacao != "02").Where(c => c.Situacao != "02" && c.ValorICMSAdicionalFCP > 0);

            // An indicator of -1 falls back to enum value 0, so -1 and 0 select the same items,
            // and 1 selects value 1.
            var indOperacao = (IndicadorOperacaoEnum)(movimentoAjusteVinculado.IndOperacao != -1 ? movimentoAjusteVinculado.IndOperacao : 0);
            movimentos = movimentos.Where(c => c.IndicadorOperacao == indOperacao);

            if (movimentoAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentos = movimentos.Where(c => c.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao);
            }

            if (!movimentoAjusteVinculado.CFOP.IsEmpty())
            {
                movimentos = movimentos.Where(c => c.Cfop == movimentoAjusteVinculado.CFOP);
            }
            // The apportionment filter is skipped for NaoDefinido, whereas the other two selectors
            // always apply it.
            if (movimentoAjusteVinculado.OperacaoEnum != IndTipoApuracaoEnum.NaoDefinido)
            {
                movimentos = movimentos.AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum);
            }

            IEnumerable<IGrouping<dynamic, Movimento>> movimentosAgrupados;
            // With Agrupa set, the key is only the document plus CFOP. Items that differ in
            // series, usage or item code but share a CFOP therefore merge into one group.
            if (movimentoAjusteVinculado.Agrupa)
            {
                movimentosAgrupados = movimentos
                    .GroupBy(c => new { c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.Cfop });
            }
            else
            {
                movimentosAgrupados = movimentos
                   .GroupBy(c => new { c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.SubStr, c.SeriesStr, c.Utilizacao, c.Cfop, c.ItemCode });
            }

            // Materializing the result runs the deferred filters once, so callers do not
            // re-enumerate the source.
            return movimentosAgrupados.ToList();
        }
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosFCPICMSAgrupados(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            // The indicator is compared as an int directly to IndOperacao, with no -1 fallback.
            var movimentosAgrupados = apuracaoStore.Movimentos.Where(c => c.Situacao != "02" && c.IndicadorOperacao.To<int>() == movimentoAjusteVinculado.IndOperacao && c.ValorFcpIcms > 0)
                .AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
                .GroupBy(c => new { c.DocEntry, c.DocLanc, c.ObjType, c.Serial, c.SubStr, c.SeriesStr, c.Utilizacao, c.Cfop, c.ItemCode }).ToList();
            if (movimentoAjusteVinculado.CodigoUtilizacao != 0)
            {
                movimentosAgrupados = movimentosAgrupados.Where(c => c.Key.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao).ToList();
            }

            // The CFOP filter runs on the group key after grouping, and an empty CFOP leaves the
            // groups unfiltered.
            if (!movimentoAjusteVinculado.CFOP.IsEmpty())
            {
                movimentosAgrupados = movimentosAgrupados.Where(c => c.Key.Cfop == movimentoAjusteVinculado.CFOP).ToList();
            }

            return movimentosAgrupados;
        }
    }
}
