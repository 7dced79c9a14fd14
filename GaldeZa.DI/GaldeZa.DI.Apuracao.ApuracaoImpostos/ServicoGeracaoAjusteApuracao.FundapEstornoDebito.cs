/*
 * Turns the tax store's fiscal movements into ICMS apportionment adjustment movements on two
 * paths: Fundap adjustments for ES, one set per configuration, and presumed-credit debit reversals
 * for a single linked configuration. Each path filters movements, groups them by document-level
 * keys and sums one monetary field per group into an AjusteApuracaoMovimento. Every adjustment is
 * added to the store's AjusteDaApuracaoMov right away and to a local list. The local list is
 * written through _todosOsAjustesApuracaoMovimento.IncluirEmLote once, after the loop. If an
 * exception stops the loop, adjustments already added to the store stay there, but none are
 * written in the batch.
 */
using ConfiguracaoImposto_An = GaldeZa.DI.Impostos.MovimentoAjusteVinculado;


namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LinqToDB.Common;
    using GaldeZa.DI.Apuracao.ApuracaoAuxiliares;
    using GaldeZa.DI.ApuracaoAjustes;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.Impostos;
    using GaldeZa.Dominio.AjusteApuracao;
    using GaldeZa.Dominio.AjusteApuracao.Vo;
    using GaldeZa.Dominio.AjusteApuracaoMov;
    using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
    using GaldeZa.Dominio.AjusteApuracaoMov.Vo;
    using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
    using Movimento = GaldeZa.DI.Sped.Movimento;
    using GaldeZa.Infra;
    using GaldeZa.Infra.AjusteApuracaoMov;
    using GaldeZa.Tipos;

    public partial class ServicoGeracaoAjusteApuracao
    {
        #region Ajuste BASE Fundap -  ES Exclusivo 

        /// <summary>
        /// Builds one adjustment per document/item group for each configuration, always with UF
        /// "ES" and the period start date as the document date.
        /// </summary>
        internal void GerarAjustesFundapES(IApuracaoStore apuracaoStore, IEnumerable<ConfiguracaoImposto_An> configuracoesImpostos)
        {
            # region Filtra todos os Ajustuses cadastradso para a UF

            // Loaded once and reused for every configuration. Each configuration then narrows it
            // with its own rate, direction and operation filter.
            IEnumerable<Movimento> documentos = ObterMovimentosFundapES(apuracaoStore);

            #endregion

            #region Carrega as configuracoes selecionadas da base tributária

            // Collects adjustments from all configurations so they can be persisted in a single
            // batch call at the end.
            var ajustesApuracaoMovimento = new List<AjusteApuracaoMovimento>();

            foreach (ConfiguracaoImposto_An configuracaoImposto in configuracoesImpostos)
            {
                try
                {
                    #region Processa Ajustes com base no Documento

                    // Keeps movements whose ICMS rate equals the configuration's base rate and
                    // whose operation indicator, cast to int, equals IndOperacao. The key includes
                    // ItemCode and IndCreditoEst, so one document yields one group per item and
                    // credit indicator pair.
                    var tmpAgrupamento = documentos.Where(documento =>
                                                              documento.AliqIcms == configuracaoImposto.AliqBase &&
                                                              (Int32)documento.IndicadorOperacao ==
                                                              configuracaoImposto.IndOperacao)
                                                   .AplicarFiltroApuracao(configuracaoImposto.OperacaoEnum).GroupBy(
                                                    c => new
                                                         {
                                                             c.DocEntry,
                                                             c.DocLanc,
                                                             c.ObjType,
                                                             c.Serial,
                                                             c.SubStr,
                                                             c.SeriesStr,
                                                             c.Utilizacao,
                                                             c.ItemCode,
                                                             c.IndCreditoEst
                                                         });

                    // Takes the SEFAZ code from the first ES registration of this adjustment ID.
                    // If there is none, an empty string is stored rather than null.
                    var codigoAjusteFundapES = apuracaoStore.AjusteApuracaoUfs.FirstOrDefault(c =>
                                                                                                  c.AjusteApuracaoID ==
                                                                                                  configuracaoImposto.CodAjusteId && c.UF == "ES")?.Sefaz ?? string.Empty;
                    foreach (var documento in tmpAgrupamento)
                    {
                        // Valor is the sum of ValorIcms in the group. For example, lines of 10.00,
                        // 5.50 and 4.50 give 20.00. Zero totals are not filtered out on this path.
                        var ajusteVO = new AjusteApuracaoMovimento
                                       {
                                           Entidade = apuracaoStore.EntidadeId,
                                           PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                                           Imposto = apuracaoStore.ImpostoId,
                                           UF = "ES",
                                           OrigemMovimentoAjuste = true,
                                           AjusteApuracao = configuracaoImposto.CodAjusteId,
                                           Valor = documento.Sum(x => x.ValorIcms),
                                           AliqImposto = configuracaoImposto.AliqBase,
                                           IndicadorOperacaoEnum = (GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum)configuracaoImposto.IndOperacao,
                                           IndApuracaoICMSid = documento.Key.IndCreditoEst,
                                           DataDocumento = apuracaoStore.DataInicio,
                                           CodigoReceita = configuracaoImposto.CodigoReceita,
                                           DocEntry = documento.Key.DocEntry,
                                           NumeroDocumento = documento.Key.Serial.To<string>(),
                                           ObjType = documento.Key.ObjType,
                                           Item = documento.Key.ItemCode,
                                           CodigoAjusteSefaz = codigoAjusteFundapES,
                                           TipoImposto = (Int32)TipoImpostoEnum.Icms
                                       };

                        ajustesApuracaoMovimento.Add(ajusteVO);

                        // Registered in the store as well, so later steps in the same run can see
                        // it before anything is persisted.
                        apuracaoStore.AjusteDaApuracaoMov.Add(ajusteVO);
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    // Any failure for a configuration is rethrown with the original as the inner
                    // exception. This ends the whole method before the batch write.
                    throw new Exception("Falha ao adicionar documento", ex);
                }
            }

            #endregion
            // Persists every adjustment from all configurations at once. It runs only when no
            // configuration failed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesApuracaoMovimento.ToArray());
        }

        #endregion

        /// <summary>
        /// Creates presumed ICMS debit-reversal adjustments for one linked configuration, using the
        /// caller's SEFAZ code. The UF comes from the establishment and the date from each
        /// document's launch date.
        /// </summary>
        public void AdicionarAjustesEstornoDebitoCompensarPresumido(IApuracaoStore apuracaoStore, ConfiguracaoImposto_An movimentoAjusteVinculado, String codigoSefaz)
        {
            #region Carrega Movimento

            // The groups are already materialized, so enumerating them and calling First() below
            // does not rerun the filter.
            var docs = ObterMovimentosEstornoDebito(apuracaoStore, movimentoAjusteVinculado);

            #endregion
            #region Gera Registros de  Ajustes

            var ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var doc in docs)
            {
                // Group keys are dynamic, so a misspelled key member fails at run time, not at
                // compile time. The access key comes from the group's first line, so lines of one
                // document are expected to share it.
                var ajuste = new AjusteApuracaoMovimento
                             {
                                 Entidade = apuracaoStore.EntidadeId,
                                 PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                                 Imposto = apuracaoStore.ImpostoId,
                                 UF = apuracaoStore.Estabelecimento.UF,
                                 AjusteApuracao = movimentoAjusteVinculado.CodAjusteId,
                                 DocEntry = doc.Key.DocEntry,
                                 ObjType = doc.Key.ObjType,
                                 DataDocumento = doc.Key.DocLanc,
                                 Serie = doc.Key.SeriesStr,
                                 SubSerie = doc.Key.SubStr,
                                 NumeroDocumento = doc.Key.Serial.ToString(),
                                 ChaveAcesso = doc.First().ChaveNfe,
                                 NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao,
                                 Complemento = movimentoAjusteVinculado.Complemento,
                                 OrigemMovimentoAjuste = true,
                                 TipoImposto = (Int32)TipoImpostoEnum.Icms,
                                 CodigoAjusteSefaz = codigoSefaz
                             };

                // Item is filled only when the configuration asks for it. Grouping still splits by
                // ItemCode, so a document with several items gives several adjustments even when
                // Item is left empty.
                if (movimentoAjusteVinculado.DestacarItem)
                {
                    ajuste.Item = doc.Key.ItemCode;
                }

                // Sums the presumed ICMS of the group's lines.
                ajuste.Valor = doc.Sum(c => c.ValorIcmsPresumido);

                // Only non-zero totals are kept. The same rule applies to the batch and to the
                // store.
                if (ajuste.Valor != decimal.Zero)
                {
                    ajustes.Add(ajuste);

                    apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
                }
            }

            #endregion
            // Batch insert of the collected adjustments. If nothing passed, an empty array is
            // passed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustes.ToArray());
        }

        /// <summary>
        /// Returns the movements eligible for presumed-credit reversal, grouped per document, CFOP,
        /// utilization and item.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosEstornoDebito(IApuracaoStore apuracaoStore, ConfiguracaoImposto_An movAjuste)
        {
            // Each configuration field of zero or empty acts as a wildcard, because the movement
            // is then compared with its own value. This holds for IndicadorApuracaoICMSid 0,
            // CodigoUtilizacao 0 and an empty CFOP. For direction, when IndOperacao is numerically
            // below Entrada any direction passes; otherwise the direction must equal IndOperacao.
            // Situacao "02" is excluded and only positive ValorIcmsPresumido lines remain.
            var docs = apuracaoStore.Movimentos
                                    .Where(c => c.Situacao != "02" &&
                                                c.IndicadorOperacao.To<Int32>() ==
                                                (GaldeZa.DI.Sped.IndicadorOperacaoEnum.Entrada.To<Int32>() > movAjuste.IndOperacao
                                                     ? c.IndicadorOperacao.To<Int32>()
                                                     : movAjuste.IndOperacao) &&
                                                c.ValorIcmsPresumido > decimal.Zero && c.IndicadorApuracaoICMS ==
                                                (movAjuste.IndicadorApuracaoICMSid == 0
                                                     ? c.IndicadorApuracaoICMS
                                                     : movAjuste.IndicadorApuracaoICMSid) &&
                                                c.Utilizacao ==
                                                (movAjuste.CodigoUtilizacao == 0
                                                     ? c.Utilizacao
                                                     : movAjuste.CodigoUtilizacao) &&
                                                c.Cfop == (movAjuste.CFOP.IsNullOrEmpty() ? c.Cfop : movAjuste.CFOP))
                                    .AplicarFiltroApuracao(movAjuste.OperacaoEnum).GroupBy(c =>
                                                                                               new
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
            // ToList above means the query runs once, when this method is called, and not when the
            // caller iterates.
            return docs;
        }
    }
}
