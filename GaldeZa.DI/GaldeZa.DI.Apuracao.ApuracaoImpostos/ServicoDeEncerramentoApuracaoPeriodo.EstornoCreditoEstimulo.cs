/*
 * Builds the ICMS credit-stimulus reversal adjustments that are generated when a sub-apuração
 * period is closed. GerarEstornoCreditoEstimulo looks up the most recent linked adjustment of the
 * stimulus category that is in force at the period start. It then asks
 * CalcularCreditoEntradasIcmsEstimulo for a coefficient, which that method derives from the
 * period's movements filtered by CFOP lists configured for the entity. The reversible part of the
 * credits becomes an AjusteApuracaoMovimento. Each new adjustment is added to the store's
 * AjusteDaApuracaoMov and to a local batch that is persisted at the end. Two establishment flags
 * choose the formula; when both are set, both blocks run and the second overwrites the out values.
 */
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Comum;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.ApuracaoAjustes.Validacoes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Abstracoes;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.Dominio.TabelasGlobais.ApuracaoIcms;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// A return anywhere in this method ends it completely, which skips any block that has not
        /// run yet and the IncluirEmLote call at its end.
        /// </summary>
        private void GerarEstornoCreditoEstimulo(
            IApuracaoStore _ApuracaoStore, 
            int impostoSubApuracaoId, 
            int periodoSubApuracaoId, 
            int indicadorApuracaoId, 
            decimal valorCreditos,
            out decimal ValorSaidasProducaoNacional,
            out decimal ValorSaidasProducaoLocal,
            out decimal ValorSaidasProducaoInterestadual,
            out decimal CoeficienteCreditoICMSEstimulo,
            out decimal valorCreditoBaseCoeficiente,
            out decimal valorIcmsDevolucaoCompra,
            out decimal valorIcmsDevolucaoVenda,
            out decimal valorCreditoCoeficiente
            )
        {

            // Every out value is zeroed first so that it is assigned on every exit path, including
            // the early returns. A caller therefore sees zeros for any step that was skipped.
            ValorSaidasProducaoNacional = 0;
            ValorSaidasProducaoLocal = 0;
            ValorSaidasProducaoInterestadual = 0;
            CoeficienteCreditoICMSEstimulo = 0;
            valorCreditoBaseCoeficiente = 0;
            valorCreditoCoeficiente=0;
            valorIcmsDevolucaoCompra=0;
            valorIcmsDevolucaoVenda=0;

            // The query is lazy and runs again each time a foreach below enumerates it. Ordering
            // by DataVigencia descending and then Take(1) keeps only the newest entry-side
            // stimulus adjustment valid on or before DataInicio. As a result, each loop below runs
            // at most once.
            IEnumerable<MovimentoAjusteVinculado> OutrosCreditos = 
                    _ApuracaoStore.ImpostosMovimentoAjuste.Where(
                    c => c.EntidadeId == _ApuracaoStore.EntidadeId
                        && c.ImpostoId == impostoSubApuracaoId                        
                        && c.IndicadorApuracaoICMSid == indicadorApuracaoId
                        && c.CatImposto == TipoImpostoEnum.ICMSCreditoEstimulo.To<int>()
                        && c.DataVigencia <= _ApuracaoStore.DataInicio
                        && c.IndOperacao == IndicadorOperacaoEnum.Entrada.To<int>())
                    .OrderByDescending(c => c.DataVigencia).Take(1);

            List<AjusteApuracaoMovimento> ajustesApuracao = new List<AjusteApuracaoMovimento>();

            // Entry-credit mode: the amount reversed is the part of the credit base that the
            // coefficient does not cover.
            if (_ApuracaoStore.Estabelecimento.CalcularCreditoEntradasEstimulo)
            {
                // The helper returns a fraction such as 0.25, and only the reported percentage is
                // scaled by 100. The helper also branches on CalcularCreditoEstimuloFatorReducao,
                // so when that flag is set as well, this block receives the ratio formula used by
                // that mode.
                decimal CoeficienteCreditoICMSEstimulo_dividir100 = CalcularCreditoEntradasIcmsEstimulo(
                    _ApuracaoStore,
                    indicadorApuracaoId,
                    out ValorSaidasProducaoNacional,
                    out ValorSaidasProducaoLocal,
                    out ValorSaidasProducaoInterestadual,
                    out valorIcmsDevolucaoCompra,
                    out valorIcmsDevolucaoVenda
                    );
                CoeficienteCreditoICMSEstimulo = CoeficienteCreditoICMSEstimulo_dividir100 *100;

                // A zero coefficient ends the whole method here, so the reduction-factor block
                // below does not run either.
                if (CoeficienteCreditoICMSEstimulo_dividir100 == 0)
                    return;

                foreach (MovimentoAjusteVinculado movAjuste in OutrosCreditos)
                {
                    // The linked adjustment code must exist in the apuração adjustment table with
                    // Grupo "1"; if it does not, nothing more is generated in this call.
                    if (!_ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movAjuste.CodAjusteId && c.Grupo == "1"))
                        return;
                    // Worked example: valorCreditos 1000 minus ICMS on sale returns 100 gives a
                    // base of 900. With a coefficient of 0.25, 225 is kept, so the reversal is 900
                    // - 225 = 675. A base of zero or less gives 0, and the method returns.
                    valorCreditoBaseCoeficiente =valorCreditos-valorIcmsDevolucaoVenda;
                    valorCreditoCoeficiente = Math.Round(valorCreditoBaseCoeficiente * CoeficienteCreditoICMSEstimulo_dividir100, 2);
                    decimal ValorEstorno = valorCreditoBaseCoeficiente > 0 ? Math.Round(valorCreditoBaseCoeficiente - valorCreditoCoeficiente, 2) : 0;
                    if (ValorEstorno <= 0)
                        return;

                    AjusteApuracaoMovimento novoAjusteApuracaoMovimento = new AjusteApuracaoMovimento();
                    novoAjusteApuracaoMovimento.Entidade = _ApuracaoStore.EntidadeId;
                    novoAjusteApuracaoMovimento.Imposto = impostoSubApuracaoId;
                    novoAjusteApuracaoMovimento.PeriodoApuracao = periodoSubApuracaoId;
                    novoAjusteApuracaoMovimento.UF = _ApuracaoStore.Estabelecimento.UF;
                    // The document date is the period end. The PRODEPE adjustments in the GIAF
                    // code use the period start instead.
                    novoAjusteApuracaoMovimento.DataDocumento = _ApuracaoStore.DataFinal;
                    novoAjusteApuracaoMovimento.AjusteApuracao = movAjuste.CodAjusteId;
                    // The SEFAZ code is resolved from the linked adjustment code together with the
                    // establishment's UF.
                    novoAjusteApuracaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, _ApuracaoStore.Estabelecimento.UF);
                    novoAjusteApuracaoMovimento.Valor = ValorEstorno;
                    novoAjusteApuracaoMovimento.Complemento = movAjuste.Complemento;
                    novoAjusteApuracaoMovimento.IndApuracaoICMSid = indicadorApuracaoId;
                    novoAjusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                    novoAjusteApuracaoMovimento.TipoImposto = 1;
                  
                    // The local list is what gets persisted at the end. Adding to the store's list
                    // makes the adjustment visible to later closing steps in the same run.
                    ajustesApuracao.Add(novoAjusteApuracaoMovimento);
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(novoAjusteApuracaoMovimento);
                }
            }

            // Reduction-factor mode: the reversal is a percentage of the coefficient share, rather
            // than the remainder of the base.
            if (_ApuracaoStore.Estabelecimento.CalcularCreditoEstimuloFatorReducao)
            {
                decimal CoeficienteCreditoICMSEstimulo_dividir100 =
                    CalcularCreditoEntradasIcmsEstimulo(_ApuracaoStore,indicadorApuracaoId,
                    out ValorSaidasProducaoNacional, out ValorSaidasProducaoLocal, out ValorSaidasProducaoInterestadual,
                    out valorIcmsDevolucaoCompra, out valorIcmsDevolucaoVenda);

                // When both flags are set, this overwrites the coefficient and the sale totals
                // reported by the first block.
                CoeficienteCreditoICMSEstimulo = CoeficienteCreditoICMSEstimulo_dividir100 * 100;

                if (CoeficienteCreditoICMSEstimulo_dividir100 == 0)
                    return;

                // The factor is a percentage read from the establishment. Zero means there is
                // nothing to reverse, so the method ends.
                decimal fatorReducao = _ApuracaoStore.Estabelecimento.CreditoEstimuloAliquotaFatorReducao;

                if (fatorReducao == 0)
                    return;

                foreach (MovimentoAjusteVinculado movAjuste in OutrosCreditos)
                {
                    if (!_ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movAjuste.CodAjusteId && c.Grupo == "1"))
                        return;
                    decimal aliquotaAjustada = fatorReducao;

                    // This mode subtracts ICMS on purchase returns instead of sale returns.
                    // Example: credits 1000, purchase returns 0 and coefficient 0.4 give 400. With
                    // a factor of 12, the reversal is round(400 × 0.12, 2) = 48.
                    valorCreditoBaseCoeficiente = valorCreditos - valorIcmsDevolucaoCompra;
                    valorCreditoCoeficiente = Math.Round(valorCreditoBaseCoeficiente * CoeficienteCreditoICMSEstimulo_dividir100,2);
                    decimal ValorEstorno = aliquotaAjustada > 0 ? Math.Round(valorCreditoCoeficiente * (aliquotaAjustada / 100), 2):0;
                    if (ValorEstorno <= 0)
                        return;

                    AjusteApuracaoMovimento novoAjusteApuracaoMovimento = new AjusteApuracaoMovimento();
                    novoAjusteApuracaoMovimento.Entidade = _ApuracaoStore.EntidadeId;
                    novoAjusteApuracaoMovimento.Imposto = impostoSubApuracaoId;
                    novoAjusteApuracaoMovimento.PeriodoApuracao = periodoSubApuracaoId;
                    novoAjusteApuracaoMovimento.UF = _ApuracaoStore.Estabelecimento.UF;
                    novoAjusteApuracaoMovimento.DataDocumento = _ApuracaoStore.DataFinal;
                    novoAjusteApuracaoMovimento.AjusteApuracao = movAjuste.CodAjusteId;
                    // The base and the rate are stored on the adjustment so that its value can be
                    // recomputed: 400 × 12 / 100 = 48.
                    novoAjusteApuracaoMovimento.BaseImposto = valorCreditoCoeficiente ;
                    novoAjusteApuracaoMovimento.AliqImposto = aliquotaAjustada;
                    novoAjusteApuracaoMovimento.Valor = ValorEstorno;
                    novoAjusteApuracaoMovimento.Complemento = movAjuste.Complemento;
                    novoAjusteApuracaoMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, _ApuracaoStore.Estabelecimento.UF);
                    novoAjusteApuracaoMovimento.IndApuracaoICMSid = indicadorApuracaoId;
                    novoAjusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                    novoAjusteApuracaoMovimento.TipoImposto = 1;
                                       
                    ajustesApuracao.Add(novoAjusteApuracaoMovimento);
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(novoAjusteApuracaoMovimento);

                }
            }
            // Persists everything collected in a single batch. The array is empty when neither
            // flag produced an adjustment.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesApuracao.ToArray());
        }

        /// <summary>
        /// Returns the coefficient as a fraction rounded to six decimals, or 0 when the
        /// reduction-factor ratio cannot be formed. Exit totals use the entity's sales-production
        /// CFOPs from BlocPCfops, and entry totals use those from BlocPCfopsExclusos. Both lists
        /// are read again on every call.
        /// </summary>
        private static decimal CalcularCreditoEntradasIcmsEstimulo(IApuracaoStore apuracaoStore, int indicadorApuracaoId, out decimal ValorSaidasProducaoNacional, 
            out decimal ValorSaidaProducaoLocal, out decimal ValorSaidasInterestadual, out decimal ValorIcmsDevolucaoCompra, out decimal ValorIcmsDevolucaoVenda)
        {
            ValorSaidasProducaoNacional = 0;
            ValorSaidaProducaoLocal = 0;
            ValorSaidasInterestadual = 0;
            ValorIcmsDevolucaoCompra = 0;
            ValorIcmsDevolucaoVenda = 0;
            string[] CfopsVenda = DBTaxOne.GetAll<BlocPCfops>().Where(c =>
            c.EntityId == apuracaoStore.EntidadeId
            && c.SalesProduction == true).ToList().Select(c => c.Cfop).ToArray();

            string[] CfopsCompra = DBTaxOne.GetAll<BlocPCfopsExclusos>().Where(c =>
            c.EntityId == apuracaoStore.EntidadeId
            && c.SalesProduction == true).ToList().Select(c => c.Cfop).ToArray();
            // National production is every listed-CFOP exit minus those going abroad.
            decimal TotalSaidasMercadoria = apuracaoStore.Movimentos.SomenteSaidas().SomenteComCfops(CfopsVenda).Sum(c => c.ValorMercadoria);
            decimal TotalSaidasMercadoriaExterior = apuracaoStore.Movimentos.SomenteSaidas().SomenteSaidasExterior().SomenteComCfops(CfopsVenda).Sum(c => c.ValorMercadoria);
            decimal ValorSaidasProducaoNacional1Calculo = TotalSaidasMercadoria - TotalSaidasMercadoriaExterior;
            decimal TotalSaidasMercadoriaEstimulo = apuracaoStore.Movimentos.SomenteSaidas().SomenteSaidasInterestaduais().SomenteComCfops(CfopsVenda).SomenteComIndicadorCreditoEstimulo(indicadorApuracaoId).Sum(c => c.ValorMercadoria);
            decimal TotalEntradasMercadoriaEsti = apuracaoStore.Movimentos.SomenteEntradas().SomenteEntradasInterestaduais().SomenteComCfops(CfopsCompra).Sum(c => c.ValorMercadoria);
            // First ratio term: interstate exits carrying this stimulus indicator, minus
            // interstate entries that use the excluded CFOPs.
            decimal ValorSaidasInterestadual1Calculo = TotalSaidasMercadoriaEstimulo - TotalEntradasMercadoriaEsti;
            // Only internal stimulus exits with a positive ICMS value count toward local
            // production.
            decimal ValorSaidasProducaoLocal1Calculo = apuracaoStore.Movimentos.SomenteSaidas().SomenteSaidasInternas().SomenteComCfops(CfopsVenda).SomenteComIndicadorCreditoEstimulo(indicadorApuracaoId).Where(c => c.ValorIcms > 0).Sum(c => c.ValorMercadoria);
            decimal TotalSaidasMercadoriaEntradaLocal = apuracaoStore.Movimentos.SomenteSaidas().SomenteSaidasInternas().SomenteComCfops(CfopsVenda).Sum(c => c.ValorMercadoria);
            decimal TotalEntradasMercadoriaEsLocal = apuracaoStore.Movimentos.SomenteEntradas().SomenteEntradasInternas().SomenteComCfops(CfopsCompra).Sum(c => c.ValorMercadoria);
            // Second ratio term: all internal listed-CFOP exits minus internal entries that use
            // the excluded CFOPs.
            decimal ValorSaidasInterestadual2Calculo = TotalSaidasMercadoriaEntradaLocal - TotalEntradasMercadoriaEsLocal;
            // Purchase returns are the ICMS on exits with CfopsDevolucaoCompraProducao. Sale
            // returns are the ICMS on entries with the excluded-list CFOPs.
            ValorIcmsDevolucaoCompra = apuracaoStore.Movimentos.SomenteSaidas().SomenteComCfops(CfopsDevolucaoCompraProducao).Sum(c => c.ValorIcms);
            ValorIcmsDevolucaoVenda = apuracaoStore.Movimentos.SomenteEntradas().SomenteComCfops(CfopsCompra).Sum(c => c.ValorIcms);
            ValorSaidasProducaoNacional = ValorSaidasProducaoNacional1Calculo;
            // The default numerator is interstate stimulus exits plus local stimulus exits. The
            // reduction-factor branch may replace it.
            ValorSaidasInterestadual = TotalSaidasMercadoriaEstimulo + ValorSaidasProducaoLocal1Calculo;
            decimal CoeficienteCreditoICMSEstimulo = 0;

            if (apuracaoStore.Estabelecimento.CalcularCreditoEstimuloFatorReducao)
            {
                // Both terms must be positive. Otherwise the coefficient stays 0,
                // ValorSaidaProducaoLocal stays 0 and the default numerator is kept. Example: a
                // first term of 500 and a second term of 200 give 200 / 500 = 0.4.
                if (ValorSaidasInterestadual1Calculo > 0 && ValorSaidasInterestadual2Calculo > 0)
                {
                    ValorSaidasInterestadual = ValorSaidasInterestadual1Calculo;
                    ValorSaidaProducaoLocal = ValorSaidasInterestadual2Calculo;
                    CoeficienteCreditoICMSEstimulo = Math.Round(ValorSaidasInterestadual2Calculo / ValorSaidasInterestadual1Calculo,6);
                }
            }
            else
            {
                // Example: a numerator of 300 over national production of 1200 gives 0.25. If
                // there is no national production, the coefficient falls to 1 rather than 0.
                if (ValorSaidasProducaoNacional1Calculo > 0)
                {
                    CoeficienteCreditoICMSEstimulo = Math.Round(ValorSaidasInterestadual / ValorSaidasProducaoNacional1Calculo, 6);
                }
                else
                {
                    CoeficienteCreditoICMSEstimulo = 1; // Se não tem estorno, mantém o valor integral
                }
            }
            return CoeficienteCreditoICMSEstimulo;
        }
    }
}
