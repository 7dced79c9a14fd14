/*
 * Builds ICMS adjustment entries from the period's tax movements, one entry per group of
 * movements. Movements are filtered by the linked adjustment settings. Zero or empty settings act
 * as wildcards. The movements are then grouped either by entity and posting date or by document
 * and item, with the `Agrupa` flag choosing which. Each group becomes one
 * `AjusteApuracaoMovimento` whose value is the sum of its additional FCP ICMS amounts. The entry
 * is added to the store's adjustment list and then saved in a single batch.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.Enumeracoes;
using TaxOne.Infra.AjusteApuracaoMov;
using TaxOne.Tipos;
using GaldeZa.Dominio.Impostos;
using GaldeZa.Dominio.ConfiguracaoImpostoPeriodo;
using TaxOne.Infra.ConfiguracaoImpostoPeriodo;
using System.Data;
using GaldeZa.Dominio;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.EscrituracaoFiscal.Apuracao;
using GaldeZa.Dominio.ViewHelper;
using TaxOne.Infra.ViewHelper;
using GaldeZa.DI.Impostos.ICMS;
using HanaEvroDor.DI.DanfeCte;
using TaxOne.Infra.ApuracaoImposto;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
        /// <summary>
        /// Groups by entity and `DocLanc`, so one group can hold movements from several documents.
        /// When `CodigoUtilizacao` is 0 or `CFOP` is empty, the field is compared with itself,
        /// which turns that filter off.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosICMSAgrupadoPorData(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            // Movements with `Situacao` "02" are excluded, as are those without highlighted ICMS.
            // `IndicadorOperacao` is converted to int before it is compared with the link's
            // `IndOperacao`.
            return apuracaoStore.Movimentos.Where(c => c.Situacao != "02"
                                                                  && c.IndicadorOperacao.To<int>() == movimentoAjusteVinculado.IndOperacao
                                                                  && c.ValorIcmsDestacado > 0
                                                                  && c.Utilizacao == (movimentoAjusteVinculado.CodigoUtilizacao != 0 ? movimentoAjusteVinculado.CodigoUtilizacao : c.Utilizacao)
                                                                  && c.Cfop == (!movimentoAjusteVinculado.CFOP.IsEmpty() ? movimentoAjusteVinculado.CFOP : c.Cfop)
                                                                  && c.IndicadorApuracaoICMS == (movimentoAjusteVinculado.IndicadorApuracaoICMSid != 0 ? movimentoAjusteVinculado.IndicadorApuracaoICMSid : c.IndicadorApuracaoICMS))
                                                            .AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
                                                               .GroupBy(c => new
                                                               {
                                                                   c.Entidade,
                                                                   c.DocLanc
                                                               }).ToList();

        }
        /// <summary>
        /// Groups by document identity plus utilization, CFOP and item. Each group therefore holds
        /// the movements of one item line pattern within one document.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosICMSAgrupadoPorDocumento(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            // Utilization and CFOP are not filtered here because they are grouping keys. They are
            // filtered on the group keys below.
            var lista = apuracaoStore.Movimentos.Where(c => c.Situacao != "02"
                                                                  && c.IndicadorOperacao.To<int>() == movimentoAjusteVinculado.IndOperacao
                                                                  && c.ValorIcmsDestacado > 0
                                                                  && c.IndicadorApuracaoICMS == (movimentoAjusteVinculado.IndicadorApuracaoICMSid != 0 ? movimentoAjusteVinculado.IndicadorApuracaoICMSid : c.IndicadorApuracaoICMS))
                                                            .AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
                                                               .GroupBy(c => new
                                                               {
                                                                   c.DocEntry,
                                                                   c.DocLanc,
                                                                   c.ObjType,
                                                                   c.Serial,
                                                                   c.SubStr,
                                                                   c.SeriesStr,
                                                                   c.Utilizacao,
                                                                   c.Cfop,
                                                                   c.ItemCode
                                                               }).ToList();

            // A nonzero `CodigoUtilizacao` keeps only the groups with that utilization. The key is
            // dynamic, so `Key.Utilizacao` is resolved at runtime.
            if (movimentoAjusteVinculado.CodigoUtilizacao != 0)
            {
                lista = lista.Where(c => c.Key.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao).ToList();
            }

            // A non-empty CFOP keeps only the groups with that CFOP. Otherwise every CFOP is kept.
            if (!movimentoAjusteVinculado.CFOP.IsEmpty())
            {
                lista = lista.Where(c => c.Key.Cfop == movimentoAjusteVinculado.CFOP).ToList();
            }

            return lista;
        }
        /// <summary>
        /// Picks the grouping from the link's `Agrupa` flag. True uses the entity-and-date
        /// grouping, false the per-document grouping.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosICMSAgrupados(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            if (movimentoAjusteVinculado.Agrupa)
            {
                return ObterMovimentosICMSAgrupadoPorData(apuracaoStore, movimentoAjusteVinculado);
            }
            else
            {
                return ObterMovimentosICMSAgrupadoPorDocumento(apuracaoStore, movimentoAjusteVinculado);
            }
        }
        /// <summary>
        /// Creates one adjustment per movement group and writes them all in one batch after the
        /// loop. If there are no groups, an empty array is sent to the batch.
        /// </summary>
        private void GerarAjusteApuracaoMovimentoICMSAdicionalFCP(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            var gruposMovimento = ObterMovimentosComICMSAdicionalFCPAgrupados(apuracaoStore, movimentoAjusteVinculado);

            var ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var movimento in gruposMovimento)
            {

                var ajuste = new AjusteApuracaoMovimento();

                // Entity, period, tax and UF come from the store, so every adjustment in the run
                // shares them.
                ajuste.Entidade = apuracaoStore.EntidadeId;
                ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
                ajuste.Imposto = apuracaoStore.ImpostoId;
                ajuste.UF = apuracaoStore.Estabelecimento.UF;
                ajuste.OrigemMovimentoAjuste = true;
                ajuste.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString();
                ajuste.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
                ajuste.Complemento = movimentoAjusteVinculado.Complemento;
                ajuste.CodigoReceita = movimentoAjusteVinculado.CodigoReceita;
                // The due date is the period's final date plus `DiasVencimento`. For example, a
                // final date on the 31st with 10 days gives a due date ten days after the 31st.
                ajuste.DataVencimentoObrigacao = apuracaoStore.DataFinal.AddDays(movimentoAjusteVinculado.DiasVencimento);
                ajuste.CodigoObrigacao = movimentoAjusteVinculado.CodigoObrigacao;
                // With `Agrupa`, the group key does not carry document fields, so the first
                // movement supplies them. When a group spans several documents, the adjustment
                // still shows only that first document.
                if (movimentoAjusteVinculado.Agrupa)
                {
                    var movimentoBuc = movimento.First();

                    ajuste.ObjType = movimentoBuc.ObjType;
                    ajuste.DocEntry = movimentoBuc.DocEntry;
                    ajuste.DataDocumento = movimentoBuc.DocLanc;
                    ajuste.Serie = movimentoBuc.SeriesStr;
                    ajuste.SubSerie = movimentoBuc.SubStr;
                    ajuste.NumeroDocumento = movimentoBuc.Serial.ToString();
                    ajuste.ChaveAcesso = movimentoBuc.ChaveNfe;
                    // The item code is recorded only when the link asks to highlight items.
                    if (movimentoAjusteVinculado.DestacarItem)
                    {
                        ajuste.Item = movimentoBuc.ItemCode;
                    }
                }
                else
                {
                    // Without `Agrupa`, the document fields come straight from the group key, so
                    // they match every movement in the group.
                    ajuste.ObjType = movimento.Key.ObjType;
                    ajuste.DocEntry = movimento.Key.DocEntry;
                    ajuste.DataDocumento = movimento.Key.DocLanc;
                    ajuste.Serie = movimento.Key.SeriesStr;
                    ajuste.SubSerie = movimento.Key.SubStr;
                    ajuste.NumeroDocumento = movimento.Key.Serial.ToString();
                    // The access key is not part of the grouping key, so it is taken from the
                    // group's first movement.
                    ajuste.ChaveAcesso = movimento.First().ChaveNfe;
                    if (movimentoAjusteVinculado.DestacarItem)
                    {
                        ajuste.Item = movimento.Key.ItemCode;
                    }
                }
                // The value is the sum of `ValorICMSAdicionalFCP` over the group. For example,
                // movements of 10, 5 and 2.5 give 17.5.
                ajuste.Valor = movimento.Sum(c => c.ValorICMSAdicionalFCP);
                ajuste.CodigoAjusteSefaz = codigoSefaz;
                ajuste.TipoImposto = (int)TipoImpostoEnum.ICMS;
                ajustes.Add(ajuste);
                // Each adjustment goes into two places: the local list used for the batch insert
                // and the store's in-memory adjustment collection.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustes.ToArray());

        }
    }
}
