/*
 * Finishes the GIAF records and adds a PRODEPE adjustment built from the 1980 movements.
 * Sub-apuração 4 of record 1960 computes the presumed credit with no outside-Northeast share.
 * Record 1970 groups the "03" movements by sub-apuração and attaches 1975 children obtained from
 * _spedFiscalGIAFService. Record 1980 groups the "04" movements by sub-apuração and applies the
 * entity's 1980 rate to incentivized entries and exits, deducting the result from the closing
 * balance. GerarAjusteProdepe uses the same rate and movements to build one adjustment movement
 * for PE.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using GaldeZa.Dominio;
using GaldeZa.Dominio.MovimentoTributario;
using GaldeZa.Dominio.Impostos.Entidades;
using GaldeZa.Dominio.ApuracaoImpostos;
using GaldeZa.Dominio.AjusteApuracaoMov;

using GaldeZa.DI.ApuracaoImpostos1;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Ecf;

using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
using GaldeZa.DI.Terceiros;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{

    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        ///  AFD Atualização 4 e 5
        /// </summary>
        private void AdicionarMov1960SubApuracao4(IApuracaoStore apuracaoStore, List<GaldeZa.DI.Sped.Movimento> movimentosGIAF, decimal percentaulCreditoPresumido, List<SpedFiscal1960> registros1960)
        {
            // Sub-apuração 4 of record 1960: one record per full additional-information code. Each
            // is saved and appended to registros1960 so that GerarAjustesPRODEPE can read its
            // CreditoPresumido.
            foreach (var mov1960 in movimentosGIAF.Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("01")).ToList().GroupBy(c => c.CodigoInfAdicional).ToList())
            {
                // Store adjustments that match the code, ignoring case, are subtracted from the
                // debt, including any added earlier in the closing.
                var ajustes = apuracaoStore.AjusteDaApuracaoMov.Where(x => x.CodInfAdicional.ToUpper() == mov1960.Key.ToUpper())?.Sum(x => x.Valor) ?? 0;

                var registro = DBGaldeZa.CreateObject<SpedFiscal1960>();
                registro.IndicadorSubApuracao = mov1960.Key.Substring(4, 2);
                registro.CodInfAdicional = mov1960.Key;

                registro.PercentualCreditoPresumido = percentaulCreditoPresumido;

                registro.SaidasIncentivadasPI = mov1960.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);
                registro.SaidasNaoIncentivadasPI = mov1960.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);
                var movsN1960 = mov1960.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).ToList();
                // Both the outside-Northeast exit total and its credit are zero in this
                // sub-apuração, so the debt after that credit equals the debt before it.
                registro.SaidasIncentivadasPIParaForaNordeste = 0;

                //	        2.3	Crédito Presumido Saídas Incentivadas PI Para Fora Do Nordeste.
                //			        Valor Igual ”zero” - Quando algum CFOP de venda da área incentivada for para fora do Nordeste.
                //	        2.4	Saldo Devedor ICMS Relativo Faixa Incentivada Antes Dedução Incentivo.

                ////Soma do Débito(2410 Nota fiscal de Venda LPC - Incentivado) - Soma do Crédito(2110 Nota Fiscal de Compra LPC - Incentivado) - Ajustes relacionados com Faixa 01
                var icms1960 = mov1960.Where(m => (m.CodigoInfAdicional.Substring(6, 2).Contains("02") || m.CodigoInfAdicional.Substring(6, 2).Contains("01")) && m.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(m => m.ValorIcms);
                var icms1960Entradas = mov1960.Where(m => (m.CodigoInfAdicional.Substring(6, 2).Contains("02") || m.CodigoInfAdicional.Substring(6, 2).Contains("01")) && m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(m => m.ValorIcms);

                registro.SaldoDevedorICMSAntesDeducoesIncentivo = icms1960 - icms1960Entradas - ajustes;
                registro.SaldoDevedorICMSRelativoFaixaIncentivadaPI = registro.SaldoDevedorICMSAntesDeducoesIncentivo;
                registro.CreditoPresumidoSaidasIncentivadasPIForaNordeste = 0;


                //	        2.5	Saldo Devedor Faixa Incentivada PI Após Crédito Presumido Saídas Fora do Nordeste = 
                //	        (SALDO DEVEDOR ICMS FAIXA INCENTIVADA PI (LINHA 2.4)) - (CRÉDITO PRESUMIDO SAÍDAS INCENTIVADAS PI FORA DO ESTADO DE PE (LINHA 2.3)).
                //	        2.6	Crédito Presumido.
                //	        2.6.1	Base Crédito Presumido = (SALDO DEVEDOR ICMS FAIXA INCENTIVADA PI (LINHA 2.4)). 
                //	        2.6.2	Fator Redutor = (BASE CRÉDITO PRESUMIDO (LINHA 2.6.1)) - (BASE CRÉDITO PRESUMIDO (LINHA 2.6.1)) x (ALÍQUOTA DE CRÉDITO PRESUMIDO(LINHA 1.1)/100).
                //	        
                //	        2.7	Dedução do Incentivo a Indústria.
                //	        2.7.1	Dedução do Incentivo a Indústria = (Crédito Presumido Saídas Incentivadas PI Para Fora Do Nordeste (Linha 2.3)) + (Crédito Presumido (Linha 2.6)).
                //	        2.8	Saldo Devedor ICMS Após Deduções.
                //		        2.8.1	SALDO DEVEDOR ICMS APÓS DEDUÇÕES (LINHA 2.8) = 
                //		        (SALDO DEVEDOR ICMS ANTES DE DEDUÇÕES INCENTIVO (LINHA 2.4)) - (DEDUÇÃO DO INCENTIVO A INDÚSTRIA (LINHA 2.7.1)).

                registro.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste = registro.SaldoDevedorICMSRelativoFaixaIncentivadaPI - registro.CreditoPresumidoSaidasIncentivadasPIForaNordeste;

                // Example with base 5000 and a rate of 75: the factor is 3750 and the reducer
                // 1250. Then 750 - 1250 is clamped to 0, so the credit is 3750. With a rate of 90:
                // 4500, 500 and 250, giving a credit of 4250.
                var baseCreditoPresumido = icms1960 - icms1960Entradas - ajustes;
                var calculoFator = baseCreditoPresumido * (percentaulCreditoPresumido / 100);
                var fatorRedutor = baseCreditoPresumido - calculoFator;
                var calculoTruncar = ((baseCreditoPresumido) * new decimal(0.15)) - fatorRedutor;
                registro.CreditoPresumido = calculoFator - Math.Max(calculoTruncar, 0);

                var deducao = registro.CreditoPresumidoSaidasIncentivadasPIForaNordeste + registro.CreditoPresumido;
                registro.DeducaoIncentivoIndustria = deducao;
                // The debt after deductions is not floored and can be negative when the credit
                // exceeds it.
                registro.SaldoDevedorICMSAposDeducoes = registro.SaldoDevedorICMSAntesDeducoesIncentivo - registro.DeducaoIncentivoIndustria;

                registro.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
                registro.EntidadeId = apuracaoStore.EntidadeId;
                registro.DataLancamento = apuracaoStore.DataInicio;

                DBGaldeZa.Save(registro);
                registros1960.Add(registro);
            }
        }

        private void AdicionarGIAF1970(IApuracaoStore apuracaoStore)
        {
            // Takes "PE" movements with "03" in characters 2-3 and groups them only by the
            // sub-apuração characters 4-5, so different codes that share a sub-apuração are merged
            // into one record.
            foreach (var mov1970 in apuracaoStore.Movimentos.Where(x => x.CodigoInfAdicional.Length > 0 && x.CodigoInfAdicional.Contains("PE")).SomenteNaoCancelados().ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("03")).ToList().GroupBy(c => c.CodigoInfAdicional.Substring(4, 2)).ToList())
            {
                var registro = DBGaldeZa.CreateObject<SpedFiscal1970>();
                registro.IndicadorSubApuracao = mov1970.Key;
                // Both import fields receive the same total: the ICMS on every entry in the group.
                registro.ImportacoesICMSDiferido = mov1970.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorIcms);
                registro.ICMSDiferidoImportacoes = mov1970.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorIcms);
                registro.SaidasNaoIncentivadasPI = mov1970.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);

                // The outside-state percentage is fixed at zero, so
                // CreditoPresumidoSaidasForaEstado below is always zero.
                registro.PercentualIncentivoSaidasForaEstado = 0;
                // Outside the state means any Estado other than "PE".
                registro.SaidasIncentivadasPIForaEstado = mov1970.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida && !c.Estado.Equals("PE")).Sum(c => c.ValorContabil);
                registro.ICMSSaidasIncentivadasPIForaEstado = mov1970.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida && !c.Estado.Equals("PE")).Sum(c => c.ValorIcms);

                registro.SaldoDevedorICMSAntesDeducoesIncentivo = mov1970.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorIcms);
                // Child 1975 records come from the service for the period, the entity and this
                // record's ID.
                registro.RegistrosSpedFiscal1975 = _spedFiscalGIAFService.CreateSpedFiscal1975(apuracaoStore.DataInicio, apuracaoStore.DataFinal, apuracaoStore.EntidadeId, registro.ID);

                foreach (var mov in registro.RegistrosSpedFiscal1975)
                {
                    // Every 1975 child receives the same group totals. Its credit is its own rate
                    // applied to incentivized entry values; for example, a rate of 5 on 40000
                    // gives 2000.
                    mov.SaidasIncentivadasPI = mov1970.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);
                    mov.ImportacoesBaseCreditoPresumido = mov1970.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorContabil);
                    mov.CreditoPresumidoSaidasInternas = (mov.AliquotaIncidenteSobreImportacoesBase / 100) * mov.ImportacoesBaseCreditoPresumido;
                }

                registro.CreditoPresumidoSaidasForaEstado = registro.PercentualIncentivoSaidasForaEstado * registro.ICMSSaidasIncentivadasPIForaEstado;
                var e1975 = registro.RegistrosSpedFiscal1975.Sum(c => c.CreditoPresumidoSaidasInternas) + registro.CreditoPresumidoSaidasForaEstado;
                registro.DeducaoIncentivoImportacao = e1975;
                // The debt after deductions is floored at zero. Example: 8000 - 3000 = 5000, while
                // 8000 - 9000 gives 0.
                registro.SaldoDevedorICMSAposDeducoesIncentivo = registro.SaldoDevedorICMSAntesDeducoesIncentivo - registro.DeducaoIncentivoImportacao < 0 ? 0 : registro.SaldoDevedorICMSAntesDeducoesIncentivo - registro.DeducaoIncentivoImportacao;



                registro.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
                registro.EntidadeId = apuracaoStore.EntidadeId;
                registro.DataLancamento = apuracaoStore.DataInicio;

                DBGaldeZa.Save(registro);
            }

        }

        private void AdicionarGIAF1980(IApuracaoStore apuracaoStore, decimal valorSaldoApuracao)
        {
            // Takes "PE" movements with "04" in characters 2-3, grouped by sub-apuração. The 1980
            // rate is read once and shared by every group.
            var mov1980Grupos = apuracaoStore.Movimentos.Where(x => x.CodigoInfAdicional.Length > 0 && x.CodigoInfAdicional.Contains("PE")).SomenteNaoCancelados().ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("04")).ToList().GroupBy(c => c.CodigoInfAdicional.Substring(4, 2)).ToList();
            var aliquot1980 = ObterAliquota1980(apuracaoStore.EntidadeId);

            foreach (var mov1980 in mov1980Grupos)
            {
                // The record is built by a static helper and saved here, one per group.
                var registro1980 = ObterRegistro1980(apuracaoStore, aliquot1980, mov1980, valorSaldoApuracao);
                DBGaldeZa.Save(registro1980);
            }
        }

        /// <summary>
        /// Builds, but does not save, the 1980 record for one sub-apuração group. The same rate
        /// applies to entries and exits.
        /// </summary>
        private static GaldeZa.DI.SpedFiscal.SpedFiscalGIAF.SpedFiscal1980 ObterRegistro1980(IApuracaoStore apuracaoStore, decimal aliquot1980, IGrouping<string, GaldeZa.DI.Sped.Movimento> mov1980, decimal valorSaldoApuracao)
        {
            var registro = DBGaldeZa.CreateObject<SpedFiscal1980>();
            registro.IndicadorSubApuracao = mov1980.Key;
            registro.EntradasPercentualIncentivo = aliquot1980;
            registro.EntradasNaoIncentivadasPI = mov1980.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorContabil);
            registro.EntradasIncentivadasPI = mov1980.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorContabil);
            registro.SaidasPercentualIncentivo = aliquot1980;
            registro.SaidasNaoIncentivadasPI = mov1980.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);

            var liquidoIcmsOperacoesSaída = mov1980.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida);
            // The "own" total is the accounting value of incentivized exits, and the ST ICMS is
            // subtracted from it to give the incentivized exits.
            var icmsProprio = liquidoIcmsOperacoesSaída.Sum(c => c.ValorContabil);
            var icmsSt = liquidoIcmsOperacoesSaída.Sum(c => c.ValorIcmsSt);

            registro.SaidasIncentivadasPI = icmsProprio - icmsSt;
            // Every group starts from the same closing balance, floored at zero.
            registro.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados = valorSaldoApuracao < 0 ? 0 : valorSaldoApuracao;
            // Example with a rate of 3: incentivized entries of 10000 give 300 and net
            // incentivized exits of 20000 give 600, for a deduction of 900. A balance of 5000 then
            // leaves 4100. The result is not floored and can go negative.
            registro.CreditoPresumidoEntradasIncentivadasPI = registro.EntradasPercentualIncentivo / 100 * registro.EntradasIncentivadasPI;
            registro.CreditoPresumidoSaidasIncentivadasPI = registro.SaidasPercentualIncentivo / 100 * registro.SaidasIncentivadasPI;

            var deducao = registro.CreditoPresumidoEntradasIncentivadasPI + registro.CreditoPresumidoSaidasIncentivadasPI;
            registro.DeducaoIncentivoCentralDistribuicaoEntradasSaidas = deducao;
            registro.SaldoDevedorICMSDeducoesIncentivo = registro.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados - registro.DeducaoIncentivoCentralDistribuicaoEntradasSaidas;

            registro.IndiceRecolhimentoCentralDistribuicao = 0;
            registro.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
            registro.EntidadeId = apuracaoStore.EntidadeId;
            registro.DataLancamento = apuracaoStore.DataInicio;
            return registro;
        }

        /// <summary>
        /// Builds one PRODEPE adjustment from all "04" movements across sub-apurações, using the
        /// 1980 rate. Unlike record 1980, exits are taken without subtracting ICMS-ST.
        /// </summary>
        private void GerarAjusteProdepe(IApuracaoStore apuracaoStore)
        {
            var ajusteMovimento = ObterNovoMovimentoAjusteVinculado(apuracaoStore);

            var aliquot1980 = ObterAliquota1980(apuracaoStore.EntidadeId);
            // Uses the first PRODEPE linked adjustment in force at the period start; when there is
            // none, the code is empty.
            var codigoAjuste = apuracaoStore.ImpostosMovimentoAjuste.Where(movAjusVinculado => movAjusVinculado.ImpostoId == apuracaoStore.ImpostoId && movAjusVinculado.EntidadeId == apuracaoStore.EntidadeId && movAjusVinculado.CatImposto == (int)TipoImpostoEnum.CreditoPresumidoPRODEPE && movAjusVinculado.DataVigencia <= apuracaoStore.DataInicio)
            .Select(movAjusVinculado => movAjusVinculado.CodAjusteId).FirstOrDefault() ?? string.Empty;

            var movimentacoes = apuracaoStore.Movimentos.Where(x => x.CodigoInfAdicional.Length > 0 && x.CodigoInfAdicional.Contains("PE")).SomenteNaoCancelados().ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("04")).ToList();

            var compras = movimentacoes.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02")
            && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorContabil);

            var vendas = movimentacoes.Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02")
            && c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);

            // Example with a rate of 3: purchases of 10000 and sales of 20000 give 300 + 600 =
            // 900.
            var baseCreditoAjusteEntradas = aliquot1980 / 100 * compras;
            var baseAjusteSaida = aliquot1980 / 100 * vendas;
            var baseAjuste = baseCreditoAjusteEntradas + baseAjusteSaida;

            // The value is always computed, but the adjustment is stored only when a linked code
            // was found. The UF and the SEFAZ lookup are fixed to "PE", and the adjustment is
            // inserted singly rather than in a batch.
            if (!string.IsNullOrEmpty(codigoAjuste))
            {
                ajusteMovimento.Valor = baseAjuste;
                ajusteMovimento.AjusteApuracao = codigoAjuste;
                ajusteMovimento.DataDocumento = apuracaoStore.DataInicio;
                ajusteMovimento.UF = "PE";
                ajusteMovimento.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, codigoAjuste, "PE");
                ajusteMovimento.TipoImposto = 1;
                _todosOsAjustesApuracaoMovimento.Incluir(ajusteMovimento);
                apuracaoStore.AjusteDaApuracaoMov.Add(ajusteMovimento);
            }
        }
    }
}
