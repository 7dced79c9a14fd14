/*
 * Builds presumed ICMS credit adjustment records for a tax period from the movements held in the
 * apportionment store. It can group movements by operation indicator, entity and CFOP, or emit one
 * record per movement line. Both paths keep only movements with a positive presumed ICMS value and
 * optionally narrow them by the credit indicator. They resolve the SEFAZ adjustment code once and
 * build AjusteApuracaoMovimento entries, which are added to the store's in-memory list and then
 * persisted in one batch. For UF "MG" with entity usage status 13, the base and rate are set to
 * zero.
 */
using Obberel.DI.B1.Servicos;
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.Dominio.DE.Tributos;
using GaldeZa.Dominio.NotaFiscal;
using GaldeZa.Dominio.NotaFiscal.Vencimentos;
using TaxOne.Tipos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        #region CREDITO PRESUMIDO

        /// <summary>
        /// Aggregated variant that yields one adjustment per operation indicator, entity and CFOP
        /// group instead of one per document line.
        /// </summary>
        void AjusteCreditoPresumidoAgrupado(IApuracaoStore apuracaoStore, int entidadeid, string ufEstabelecimento, MovimentoAjusteVinculado movCredPresumido, bool entidadeEhDeSaoPaulo)
        {
            // The enum IndicadorOperacao is cast to int so it can be compared with the numeric
            // IndOperacao of the linked adjustment.
            var movsEntrada = apuracaoStore.Movimentos.Where(m => (int)m.IndicadorOperacao == (movCredPresumido.IndOperacao) && m.ValorIcmsPresumido > 0).ToList();

            // An IndicadorApuracaoICMSid of zero means no credit indicator filter, so every
            // movement with a positive presumed value stays.
            if (movCredPresumido.IndicadorApuracaoICMSid != 0)
            {
                movsEntrada = movsEntrada.Where(x => x.IndCreditoEst == movCredPresumido.IndicadorApuracaoICMSid).ToList();
            }

            // Money and base fields are summed across the group, while document identity, rates
            // and usage come from the first movement. For example, two lines with the same entity
            // and CFOP and presumed values 10 and 15 produce one adjustment with Valor 25, and it
            // carries the first line's document number and presumed rate.
            var movimentos = movsEntrada
                .GroupBy(m => new { m.IndicadorOperacao, m.Entidade, m.Cfop })
                .Select(g => new
                {
                    DocLanc = g.First().DocLanc,
                    ObjType = g.First().ObjType,
                    IndicadorOperacao = g.Key.IndicadorOperacao,
                    Entidade = g.Key.Entidade,
                    DocEntry = g.First().DocEntry,
                    Model = g.First().Model,
                    SeriesStr = g.First().SeriesStr,
                    SubStr = g.First().SubStr,
                    Serial = g.First().Serial,
                    ChaveNfe = g.First().ChaveNfe,
                    Cfop = g.Key.Cfop,
                    Item = g.First().Item,
                    BaseIcms = g.Sum(c => c.BaseIcms),
                    AliqIcms = g.First().AliqIcms,
                    ValorIcms = g.Sum(c => c.ValorIcms),
                    BaseIcmsPresumido = g.Sum(c => c.BaseIcmsPresumido),
                    AliqIcmsPresumido = g.First().AliqIcmsPresumido,
                    ValorIcmsPresumido = g.Sum(c => c.ValorIcmsPresumido),
                    AliqIcmsDestacado = g.First().AliqIcmsDestacado,
                    ValorIcmsDestacado = g.Sum(c => c.ValorIcmsDestacado),
                    BaseIcmsDestacado = g.Sum(c => c.BaseIcmsDestacado),
                    ValorFcpIcms = g.Sum(c => c.ValorFcpIcms),
                    Utilizacao = g.First().Utilizacao,
                })
                .ToList();

            // Resolved once before the loop because the result depends only on the adjustment code
            // and the establishment UF, not on the movement.
            var codAjusteFormatadoConformeSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movCredPresumido.CodAjusteId, ufEstabelecimento);

            var listToInsert = new List<AjusteApuracaoMovimento>();

            foreach (var ajuste in movimentos)
            {
                // Entidade comes from the entidadeid parameter and not from the grouped movement,
                // so the later usage lookup matches on this caller-supplied entity.
                var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                {
                    Entidade = entidadeid,
                    Imposto = apuracaoStore.ImpostoId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    UF = ufEstabelecimento,

                    DataDocumento = ajuste.DocLanc,

                    ObjType = ajuste.ObjType,
                    DocEntry = ajuste.DocEntry,
                    Serie = ajuste.SeriesStr,
                    ModeloFiscal = ajuste.Model,
                    SubSerie = ajuste.SubStr,
                    NumeroDocumento = ajuste.Serial.To<string>(),
                    ChaveAcesso = ajuste.ChaveNfe,
                    Item = ajuste.Item,

                    Valor = ajuste.ValorIcmsPresumido,
                    AjusteApuracao = movCredPresumido.CodAjusteId,
                    Complemento = movCredPresumido.Complemento,
                    NumeroDeclaracao = movCredPresumido.NumeroDeclaracao,
                    GIA = entidadeEhDeSaoPaulo ? BuscarCodigoGia(apuracaoStore, movCredPresumido.CodAjusteId) : 0,
                    UsageId = ajuste.Utilizacao,
                    OrigemMovimentoAjuste = true,
                    CodigoAjusteSefaz = codAjusteFormatadoConformeSefaz,
                    TipoImposto = 1
                };

                // The check reads UF, UsageId and Entidade from the object built just above, so
                // those fields must be set before this line runs.
                ajusteApuracaoMovimento.BaseImposto = EhDoEstadoDeMinasENotaComplementarOutrasEscrituracoes(ajusteApuracaoMovimento, apuracaoStore) ? 0 : ajuste.BaseIcmsPresumido;
                ajusteApuracaoMovimento.AliqImposto = EhDoEstadoDeMinasENotaComplementarOutrasEscrituracoes(ajusteApuracaoMovimento, apuracaoStore) ? 0 : ajuste.AliqIcmsPresumido;
                ajusteApuracaoMovimento.Cfop = ajuste.Cfop;

                listToInsert.Add(ajusteApuracaoMovimento);

                // Each record is appended to the store's list as it is built, so later steps that
                // read the store see it even before the batch insert.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
            }

            // Persists every record from this call in one batch, and the call happens even when no
            // movement passed the filters and the array is empty.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(listToInsert.ToArray());
        }

        /// <summary>
        /// Per-line variant: no grouping, so each qualifying movement line becomes its own
        /// adjustment with its own base, rate and value.
        /// </summary>
        void AjusteCreditoPresumidoPorProduto(IApuracaoStore apuracaoStore, int entidadeid, string ufEstabelecimento, MovimentoAjusteVinculado movCredPresumido, bool entidadeEhDeSaoPaulo)
        {
            // Unlike the aggregated path, this compares the string IndOper with the text of
            // IndOperacao. For example, an IndOperacao of 1 matches only movements whose IndOper
            // is exactly "1".
            var movimentos = apuracaoStore.Movimentos
                .Where(m => m.IndOper == movCredPresumido.IndOperacao.ToString() && m.ValorIcmsPresumido > 0)
                .Select(m => new
                {
                    m.DocLanc,
                    m.ObjType,
                    m.IndicadorOperacao,
                    m.Entidade,
                    m.DocEntry,
                    m.Model,
                    m.SeriesStr,
                    m.SubStr,
                    m.Serial,
                    m.ChaveNfe,
                    m.Cfop,
                    m.Item,
                    m.BaseIcms,
                    m.AliqIcms,
                    m.ValorIcms,
                    m.BaseIcmsPresumido,
                    m.AliqIcmsPresumido,
                    m.ValorIcmsPresumido,
                    m.Utilizacao,
                    m.IndCreditoEst
                })
                .ToList();

            // The filter runs after the projection, which is why the anonymous type also carries
            // IndCreditoEst.
            if (movCredPresumido.IndicadorApuracaoICMSid != 0)
            {
                movimentos = movimentos.Where(x => x.IndCreditoEst == movCredPresumido.IndicadorApuracaoICMSid).ToList();
            }

            var codAjusteFormatadoConformeSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movCredPresumido.CodAjusteId, ufEstabelecimento);

            var listToInsert = new List<AjusteApuracaoMovimento>();

            foreach (var ajuste in movimentos)
            {
                var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                {
                    Entidade = entidadeid,
                    Imposto = apuracaoStore.ImpostoId,
                    PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                    UF = ufEstabelecimento,

                    DataDocumento = ajuste.DocLanc,

                    ObjType = ajuste.ObjType,
                    DocEntry = ajuste.DocEntry,
                    Serie = ajuste.SeriesStr,
                    ModeloFiscal = ajuste.Model,
                    SubSerie = ajuste.SubStr,
                    NumeroDocumento = ajuste.Serial.To<string>(),
                    ChaveAcesso = ajuste.ChaveNfe,
                    Item = ajuste.Item,

                    Valor = ajuste.ValorIcmsPresumido,
                    AjusteApuracao = movCredPresumido.CodAjusteId,
                    Complemento = movCredPresumido.Complemento,
                    NumeroDeclaracao = movCredPresumido.NumeroDeclaracao,
                    GIA = entidadeEhDeSaoPaulo ? BuscarCodigoGia(apuracaoStore, movCredPresumido.CodAjusteId) : 0,
                    UsageId = ajuste.Utilizacao,
                    OrigemMovimentoAjuste = true,
                    CodigoAjusteSefaz = codAjusteFormatadoConformeSefaz,
                    TipoImposto = 1
                };

                // The same MG and status 13 rule applies here, and it relies on UF, UsageId and
                // Entidade already being set on the new record.
                ajusteApuracaoMovimento.BaseImposto = EhDoEstadoDeMinasENotaComplementarOutrasEscrituracoes(ajusteApuracaoMovimento, apuracaoStore) ? 0 : ajuste.BaseIcmsPresumido;
                ajusteApuracaoMovimento.AliqImposto = EhDoEstadoDeMinasENotaComplementarOutrasEscrituracoes(ajusteApuracaoMovimento, apuracaoStore) ? 0 : ajuste.AliqIcmsPresumido;
                ajusteApuracaoMovimento.Cfop = ajuste.Cfop;

                listToInsert.Add(ajusteApuracaoMovimento);

                apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(listToInsert.ToArray());
        }

        /// <summary>
        /// Returns true only when the record's UF is "MG" and the usage registered for its entity
        /// and usage id has status 13. When no usage is registered, the result is false.
        /// </summary>
        static bool EhDoEstadoDeMinasENotaComplementarOutrasEscrituracoes(AjusteApuracaoMovimento ajuste, IApuracaoStore apuracaoStore)
        {
            var utilizacao = ObterUtilizacaoNoCadastroDeEntidade(ajuste, apuracaoStore);

            if (!utilizacao.HasValue)
                return false;

            return ajuste.UF == "MG" && utilizacao == 13;
        }

        /// <summary>
        /// The parameter is dynamic, so UsageId and Entidade are bound at runtime. List.Find
        /// returns the first process that matches both, or null, and the null-conditional access
        /// then yields a null status.
        /// </summary>
        static int? ObterUtilizacaoNoCadastroDeEntidade(dynamic ajuste, IApuracaoStore apuracaoStore)
        {
            var utilizacao = apuracaoStore.UtilizacaoProcessos.Find(x => x.UsageId == ajuste.UsageId && x.EntidadeId == ajuste.Entidade);

            return utilizacao?.UtilizacaoProcessoStatusId;
        }

        /// <summary>
        /// Takes the first adjustment row for UF "SP" with this code and a non-empty Gia, and
        /// converts that Gia with To&lt;int&gt;. When no row matches, it falls back to converting
        /// an empty string.
        /// </summary>
        static int BuscarCodigoGia(IApuracaoStore _ApuracaoStore, string codAjusteId)
        {
            return _ApuracaoStore.AjusteApuracaoUfs
                .FirstOrDefault(x => x.AjusteApuracaoID == codAjusteId && x.UF.Equals("SP") && !string.IsNullOrEmpty(x.Gia))?.Gia.To<int>() ?? string.Empty.To<int>();
        }
        
        #endregion
    }
}
