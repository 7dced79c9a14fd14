/*
 * Turns the period's movements into ICMS adjustment records for the MG special regime and, for GO
 * establishments, into incentive adjustments and additional-information records. Movements are
 * filtered and projected into MovimentoAjusteRegimeEspecialMg records, either one per document or
 * one per line. CriarAjusteRegimeEspecialMGBase turns each record into an AjusteApuracaoMovimento
 * carrying the fields every adjustment shares. Each adjustment is added to the store's
 * AjusteDaApuracaoMov, and the devolução path then saves its batch through
 * IncluirAjustesRegimeEspecialMG. The GO path hands each adjustment code to the generation
 * service, then groups the store's deferment adjustments into one information record per code.
 */
using Dominio.Apuracao;
using Obberel.Infra;
using Obberel.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Obberel.DI;
using GaldeZa.DI.Apuracao.ApuracaoImpostos;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.AjusteInventario.Enums;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.ApuracaoImpostos;
using GaldeZa.Dominio.Extentions;
using TaxOne.Infra.Logger;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        #region - Metodos Privados - ICMS - Saídas - MG

        /// <summary>
        /// Builds one record per document by grouping lines on the eleven identity fields and
        /// summing their destacado ICMS. For example, two lines of the same document with 10 and 15
        /// give one record with 25. Base, rate and item are set to zero or empty, so the grouped
        /// record carries no per-line values.
        /// </summary>
        private List<MovimentoAjusteRegimeEspecialMg> AgruparMovimentosSaidaRegimeEspecialMG(List<Movimento> movimentosFiltrados)
        {
            return movimentosFiltrados.GroupBy(c => new { c.ObjType, c.DocEntry, c.DocLanc, c.SeriesStr, c.SubStr, c.Serial, c.ChaveNfe, c.IndOper, c.CardCode, c.Model, c.CodigoParticipante }).Select(x => new MovimentoAjusteRegimeEspecialMg
            {
                ObjType = x.Key.ObjType,
                DocEntry = x.Key.DocEntry,
                DocLanc = x.Key.DocLanc,
                SubStr = x.Key.SubStr,
                Serial = x.Key.Serial,
                SeriesStr = x.Key.SeriesStr,
                ChaveNfe = x.Key.ChaveNfe,
                IndOper = x.Key.IndOper,
                ValorIcmsDestacado = x.Sum(c => c.ValorIcmsDestacado),
                CardCode = x.Key.CardCode,
                Model = x.Key.Model,
                CodigoParticipante = x.Key.CodigoParticipante,

                BaseImposto = 0,
                AliqImposto = 0,
                Item = string.Empty,
            }).OrderBy(c => c.DocLanc).ToList();
        }

        /// <summary>
        /// Keeps one record per line instead of grouping, so item, utilization and the destacado
        /// base and rate survive for each line. The result is ordered by DocLanc.
        /// </summary>
        private List<MovimentoAjusteRegimeEspecialMg> ProjetarMovimentosSaidaRegimeEspecialMG(List<Movimento> movimentosFiltrados)
        {
            return movimentosFiltrados.Select(c => new MovimentoAjusteRegimeEspecialMg
            {
                ObjType = c.ObjType,
                DocEntry = c.DocEntry,
                DocLanc = c.DocLanc,
                SeriesStr = c.SeriesStr,
                SubStr = c.SubStr,
                Serial = c.Serial,
                ChaveNfe = c.ChaveNfe,
                Utilizacao = c.Utilizacao,
                Item = c.Item,
                BaseImposto = c.BaseIcmsDestacado,
                AliqImposto = c.AliqIcmsDestacado,
                IndOper = c.IndOper,
                CardCode = c.CardCode,
                ValorIcmsDestacado = c.ValorIcmsDestacado,
                Model = c.Model,
                CodigoParticipante = c.CodigoParticipante,
            }).OrderBy(c => c.DocLanc).ToList();
        }

        /// <summary>
        /// Records are taken in DocEntry order, whatever order the input had. Each adjustment goes
        /// into both the returned list and the store, but nothing is saved here; saving is left to
        /// the caller.
        /// </summary>
        private List<AjusteApuracaoMovimento> CriarAjustesSaidaRegimeEspecialMG(IApuracaoStore apuracaoStore, ImpostosComAjustesMg impostoComAjusteMg, List<MovimentoAjusteRegimeEspecialMg> movimentosParaAjuste)
        {
            var ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var documento in movimentosParaAjuste.OrderBy(c => c.DocEntry))
            {
                var ajuste = CriarAjusteRegimeEspecialMGBase(apuracaoStore, impostoComAjusteMg, documento);

                ajuste.Item = documento.Item;
                // When the input came from the grouped projection, this is the document-level sum
                // of destacado ICMS.
                ajuste.Valor = documento.ValorIcmsDestacado;
                ajuste.BaseImposto = documento.BaseImposto;
                ajuste.AliqImposto = documento.AliqImposto;

                ajustes.Add(ajuste);
                // Adding to the store lets later steps in the same run that read
                // AjusteDaApuracaoMov see this adjustment.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
            }

            return ajustes;
        }

        #endregion

        #region - Metodos Privados - ICMS - Devolução - MG

        /// <summary>
        /// Loads the adjustment configurations for the given devolução tax types and returns
        /// without work when there are none. Otherwise each configuration runs its own filter,
        /// project and create pass, so one movement can yield one adjustment per matching
        /// configuration.
        /// </summary>
        private void GerarAjustesDevolucaoRegimeEspecialMG(IApuracaoStore apuracaoStore, int impostoIcmsId, int[] tiposDeImpostosDevolucao)
        {
            var impostosComAjustesMg = ObterImpostosComAjustesMg(apuracaoStore, tiposDeImpostosDevolucao, 0, impostoIcmsId).ToList();
            if (!impostosComAjustesMg.Any()) return;

            foreach (var impostoComAjusteMg in impostosComAjustesMg)
                GerarAjustesDevolucaoRegimeEspecialMG(apuracaoStore, impostoComAjusteMg);
        }

        /// <summary>
        /// Filtering and projection run outside the try, so their errors pass through unchanged.
        /// Failures in creating or saving are rethrown with a fixed message, with the original kept
        /// as the inner exception.
        /// </summary>
        private void GerarAjustesDevolucaoRegimeEspecialMG(IApuracaoStore apuracaoStore, ImpostosComAjustesMg impostoComAjusteMg)
        {
            var movimentosFiltrados = ObterMovimentosDevolucaoRegimeEspecialMG(apuracaoStore, impostoComAjusteMg);
            var movimentosParaAjuste = ProjetarMovimentosDevolucaoRegimeEspecialMG(movimentosFiltrados, impostoComAjusteMg);

            try
            {
                var ajusteDevolucao = CriarAjustesDevolucaoRegimeEspecialMG(apuracaoStore, impostoComAjusteMg, movimentosParaAjuste);

                IncluirAjustesRegimeEspecialMG(ajusteDevolucao);
            }
            catch (Exception error)
            {
                throw new Exception("Falha ao adicionar documento de Estorno Compensar Credito Presumido MG", error);
            }
        }

        private List<Movimento> ObterMovimentosDevolucaoRegimeEspecialMG(IApuracaoStore apuracaoStore, ImpostosComAjustesMg impostoComAjusteMg)
        {
            // Only non-cancelled entries with ObjType 14 and a positive presumed ICMS are
            // candidates.
            var movimentosFiltrados = apuracaoStore.Movimentos.SomenteEntradas().SomenteNaoCancelados()
                                                .Where(c => c.ObjType == 14 && c.ValorIcmsPresumido > 0).ToList();

            // A zero indicator or utilization code on the configuration means no filter on that
            // field; any other value must match exactly.
            if (impostoComAjusteMg.IndicadorApuracaoICMSid != 0)
                movimentosFiltrados = movimentosFiltrados.Where(c => c.IndCreditoEst == impostoComAjusteMg.IndicadorApuracaoICMSid).ToList();

            if (impostoComAjusteMg.CodigoUtilizacao != 0)
                movimentosFiltrados = movimentosFiltrados.Where(c => c.Utilizacao == impostoComAjusteMg.CodigoUtilizacao).ToList();

            return movimentosFiltrados;
        }

        private List<MovimentoAjusteRegimeEspecialMg> ProjetarMovimentosDevolucaoRegimeEspecialMG(List<Movimento> movimentosFiltrados, ImpostosComAjustesMg impostoComAjusteMg)
        {
            // CatImposto 42 selects the debit-reversal projection; every other category value
            // selects the presumed-credit projection.
            if (impostoComAjusteMg.CatImposto == 42)
            {
                return ProjetarMovimentosEstornoDebitoCompensarPresumidoRegimeEspecialMG(movimentosFiltrados);
            }
            else
            {
                return ProjetarMovimentosCreditoCompensarPresumidoRegimeEspecialMG(movimentosFiltrados);
            }
        }


        /// <summary>
        /// The adjustment is destacado minus presumed ICMS, and only positive results are kept. For
        /// example, 100 destacado and 60 presumed gives 40. 50 against 60 gives -10, and equal
        /// values give 0; both are dropped. Base and rate are zeroed, so the adjustment carries
        /// only the difference.
        /// </summary>
        private List<MovimentoAjusteRegimeEspecialMg> ProjetarMovimentosEstornoDebitoCompensarPresumidoRegimeEspecialMG(List<Movimento> movimentosFiltrados)
        {
            return movimentosFiltrados.Select(c =>
            {
                var movimento = ProjetarMovimentoDevolucaoRegimeEspecialMG(c);
                movimento.ValorAjuste = c.ValorIcmsDestacado - c.ValorIcmsPresumido;

                movimento.BaseImposto = 0;
                movimento.AliqImposto = 0;

                return movimento;
            }).Where(c => c.ValorAjuste > 0).OrderBy(c => c.DocLanc).ToList();
        }

        /// <summary>
        /// The adjustment equals the presumed ICMS, and it keeps the presumed base and rate, so the
        /// record shows how the credit was computed.
        /// </summary>
        private List<MovimentoAjusteRegimeEspecialMg> ProjetarMovimentosCreditoCompensarPresumidoRegimeEspecialMG(List<Movimento> movimentosFiltrados)
        {
            return movimentosFiltrados.Select(c =>
            {
                var movimento = ProjetarMovimentoDevolucaoRegimeEspecialMG(c);
                movimento.ValorAjuste = c.ValorIcmsPresumido;

                movimento.BaseImposto = c.BaseIcmsPresumido;
                movimento.AliqImposto = c.AliqIcmsPresumido;

                return movimento;
            }).Where(c => c.ValorAjuste > 0).OrderBy(c => c.DocLanc).ToList();
        }

        /// <summary>
        /// Copies identity and amount fields only. ValorAjuste, BaseImposto and AliqImposto are
        /// left for the calling projection to set.
        /// </summary>
        private MovimentoAjusteRegimeEspecialMg ProjetarMovimentoDevolucaoRegimeEspecialMG(Movimento movimento)
        {
            return new MovimentoAjusteRegimeEspecialMg
            {
                ObjType = movimento.ObjType,
                DocEntry = movimento.DocEntry,
                DocLanc = movimento.DocLanc,
                SeriesStr = movimento.SeriesStr,
                SubStr = movimento.SubStr,
                Serial = movimento.Serial,
                ChaveNfe = movimento.ChaveNfe,
                Utilizacao = movimento.Utilizacao,
                Item = movimento.Item,
                ValorIcmsPresumido = movimento.ValorIcmsPresumido,
                IndOper = movimento.IndOper,
                ValorIcmsDestacado = movimento.ValorIcmsDestacado,
                CardCode = movimento.CardCode,
                Model = movimento.Model,
                CodigoParticipante = movimento.CodigoParticipante,
            };
        }

        /// <summary>
        /// Mirrors the saídas builder, but the value comes from ValorAjuste as computed by the
        /// chosen projection, not from the destacado ICMS.
        /// </summary>
        private List<AjusteApuracaoMovimento> CriarAjustesDevolucaoRegimeEspecialMG(IApuracaoStore apuracaoStore, ImpostosComAjustesMg impostoComAjusteMg, List<MovimentoAjusteRegimeEspecialMg> movimentosParaAjuste)
        {
            var ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var documento in movimentosParaAjuste.OrderBy(c => c.DocEntry))
            {
                var ajuste = CriarAjusteRegimeEspecialMGBase(apuracaoStore, impostoComAjusteMg, documento);

                ajuste.Item = documento.Item;
                ajuste.Valor = documento.ValorAjuste;
                ajuste.BaseImposto = documento.BaseImposto;
                ajuste.AliqImposto = documento.AliqImposto;

                ajustes.Add(ajuste);
                apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
            }

            return ajustes;
        }

        #endregion

        #region - Metodos Privados - ICMS - Geral - MG

        /// <summary>
        /// Fills the fields common to every MG adjustment. Entity, period and tax come from the
        /// store, UF is fixed to "MG", and the record is flagged as coming from a movement. The
        /// adjustment code and SEFAZ code come from the configuration, and the document identity
        /// from the record. IndOper is parsed as an integer, so "1" gives 1 and a non-numeric or
        /// null value gives 0.
        /// </summary>
        private AjusteApuracaoMovimento CriarAjusteRegimeEspecialMGBase(IApuracaoStore apuracaoStore, ImpostosComAjustesMg impostoComAjusteMg, MovimentoAjusteRegimeEspecialMg documento)
        {
            return new AjusteApuracaoMovimento
            {
                Entidade = apuracaoStore.EntidadeId,
                PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId,
                Imposto = apuracaoStore.ImpostoId,
                UF = "MG",
                OrigemMovimentoAjuste = true,
                AjusteApuracao = impostoComAjusteMg.CodAjusteId.ToString(),
                CodigoAjusteSefaz = impostoComAjusteMg.Sefaz,

                ObjType = documento.ObjType,
                DocEntry = documento.DocEntry,
                DataDocumento = documento.DocLanc,
                Serie = documento.SeriesStr,
                SubSerie = documento.SubStr,
                NumeroDocumento = documento.Serial.ToString(),
                ChaveAcesso = documento.ChaveNfe,

                OrigemProcessoFiscalId = impostoComAjusteMg.OrigemProcesso,
                ProcessoNumero = impostoComAjusteMg.NumeroProcesso,
                ProcessoComplemento = impostoComAjusteMg.DescricaoProcesso,
                Complemento = impostoComAjusteMg.Complemento,

                IndApuracaoICMSid = impostoComAjusteMg.IndicadorApuracaoICMSid,
                IndicadorOperacao = int.TryParse(documento.IndOper, out int indOper) ? indOper : 0,
                TipoImposto = 1,
            };
        }

        /// <summary>
        /// Saves the whole batch in one call. The same adjustments were already added to the
        /// store's in-memory collection while they were built.
        /// </summary>
        private void IncluirAjustesRegimeEspecialMG(List<AjusteApuracaoMovimento> ajustes)
        {
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustes);
        }

        #endregion

        #region - Metodos Privados - ICMS - Saídas - GO

        private void GerarAjusteApuracaoEspecialGO(IApuracaoStore _ApuracaoStore)
        {
            // Establishments outside GO get no adjustments from this method.
            if (_ApuracaoStore.Estabelecimento.UF != "GO")
                return;

            // Each block below selects the store's adjustment movements with one code, orders them
            // by DataVigencia and passes them one at a time to a different generation-service
            // method.
            var movimentosIcmsIncentivado = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(e => e.CodAjusteId == "270").OrderBy(e => e.DataVigencia).ToList();

            // Active CFOP rate rows are loaded once and shared by every incentive call below.
            var aliquotasCfops = DBTaxOne.GetAll<IcmsIncentivadoGoiasCfops>().Where(e => e.Ativo).ToList();

            foreach (var movimentoAjuste in movimentosIcmsIncentivado)
                _servicoGeracaoAjusteApuracao.AdicionarIcmsIncentivado(_ApuracaoStore, movimentoAjuste, aliquotasCfops);


            var movimentosIcmsCreditoOutorgado = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(e => e.CodAjusteId == "147").OrderBy(e => e.DataVigencia).ToList();

            // The credit calls also pass a SEFAZ code, looked up for each movement from its
            // adjustment code and the establishment's UF.
            foreach (var movimentoAjuste in movimentosIcmsCreditoOutorgado)
                _servicoGeracaoAjusteApuracao.AdicionarIcmsCreditoOutorgado(_ApuracaoStore, movimentoAjuste,
                    ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movimentoAjuste.CodAjusteId,
                        _ApuracaoStore.Estabelecimento.UF));

            var movimentosIcmsCreditoOutorgadoProGoias = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(e => e.CodAjusteId == "320").OrderBy(e => e.DataVigencia).ToList();

            foreach (var movimentoAjuste in movimentosIcmsCreditoOutorgadoProGoias)
                _servicoGeracaoAjusteApuracao.AdicionarIcmsCreditoOutorgadoProGoias(_ApuracaoStore, movimentoAjuste,
                    ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movimentoAjuste.CodAjusteId,
                        _ApuracaoStore.Estabelecimento.UF));

            var movimentosIcmsProtegeProGoias = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(e => e.CodAjusteId == "324").OrderBy(e => e.DataVigencia).ToList();

            foreach (var movimentoAjuste in movimentosIcmsProtegeProGoias)
                _servicoGeracaoAjusteApuracao.AdicionarIcmsProtegeProGoias(_ApuracaoStore, movimentoAjuste);

            var movimentosIcmsProgredirProGoias = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(e => e.CodAjusteId == "321").OrderBy(e => e.DataVigencia).ToList();

            // Entries with code 321 are passed to AdicionarIcmsProtegeGO.
            foreach (var movimentoAjuste in movimentosIcmsProgredirProGoias)
                _servicoGeracaoAjusteApuracao.AdicionarIcmsProtegeGO(_ApuracaoStore, movimentoAjuste);

            // Runs after all the generation calls, so it reads the store as they leave it. It
            // keeps adjustments flagged for credit or debit deferment that have a positive
            // DcomplUtilizacao.
            var informacoesAdicionais = _ApuracaoStore.AjusteDaApuracaoMov
                .Where(a => (a.DeferimentoCred || a.DeferimentoDeb) && a.DcomplUtilizacao > 0)
                .ToList();

            // Creates one information record per CodigoInformacaoAdicional and sums the values of
            // its adjustments, so 10 and 5 give 15. Description and complement take the largest
            // string in the group, so "A" and "B" give "B".
            foreach (var grupo in informacoesAdicionais.GroupBy(a => a.CodigoInformacaoAdicional))
            {
                var ajusteApuracaoInformacaoAdicional = DBTaxOne
                    .CreateObject<ApuracaoPeriodoInfAdicional>();

                ajusteApuracaoInformacaoAdicional.PeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
                ajusteApuracaoInformacaoAdicional.CodInfAdicional = grupo.Key;
                ajusteApuracaoInformacaoAdicional.Valor = grupo.Sum(g => g.Valor);
                ajusteApuracaoInformacaoAdicional.DescInfAdicional = grupo.Max(g => g.Item);
                ajusteApuracaoInformacaoAdicional.Complemento = grupo.Max(g => g.Complemento);
                ajusteApuracaoInformacaoAdicional.Origem = OrigemStatusEnum.Automatico;
                // Each record is marked as automatic and registered through Add() as soon as it is
                // filled in.
                ajusteApuracaoInformacaoAdicional.Add();
            }
        }
        #endregion
    }
}
