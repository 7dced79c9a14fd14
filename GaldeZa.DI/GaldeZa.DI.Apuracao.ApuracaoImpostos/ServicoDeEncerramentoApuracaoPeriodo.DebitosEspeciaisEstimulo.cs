/*
 * Closes a tax sub-apportionment period by creating special debit adjustments for credit-stimulus
 * and revenue-based incentive settings, and by running the "DF" Lei 5005 adjustments.
 * GerarDebitosEspeciaisCreditoEstimulo reads the entity's adjustment settings in force at period
 * start and, for each one whose adjustment code belongs to group "5", applies its rate to a base.
 * It then records an adjustment movement, a payment detail row and optionally an
 * additional-information row. Along the way it also computes five local-production totals for the
 * caller, and it inserts all movements in one batch at the end. GerarAjusteDFLei5005 does nothing
 * unless the establishment's UF is "DF" and the entity has configured CFOPs. Otherwise it derives
 * the sales and entry bases and calls its generator steps in a fixed order.
 */
using LinqToDB;
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.CTe;
using GaldeZa.DI.EntradasRetroativas;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.NFeRemessaRetorno.Servicos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.Dominio.AjusteEstornoDebito;
using GaldeZa.Dominio.Forms;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
    /// <summary>
    /// valorDeducao is the base for every credit-stimulus setting found. The five out values
    /// describe local production outputs net of excluded entries and are filled only after both
    /// sets of CFOP sums are taken.
    /// </summary>
    private void GerarDebitosEspeciaisCreditoEstimulo(IApuracaoStore _ApuracaoStore, int impostoSubApuracaoId, int periodoSubApuracaoId, int indicadorApuracaoId, decimal valorDeducao,
                                                     decimal valorSaidasProducaoInterestadual, out decimal valorSaidasProducaoLocal,
                                                     out decimal valorSaidasProducaoBensIntermediariosLocal, out decimal valorSaidasProducaoLiquidoLocal,
                                                     out decimal valorSaidasProducaoLiquidoLocalTributado, out decimal valorSaidasProducaoLiquidoLocalNTributado)
    {
        // Every out value starts at zero; the credit-stimulus loop below never changes them, so
        // they hold zero until the production sums are assigned.
        valorSaidasProducaoLocal = decimal.Zero;
        valorSaidasProducaoBensIntermediariosLocal = decimal.Zero;
        valorSaidasProducaoLiquidoLocal = decimal.Zero;
        valorSaidasProducaoLiquidoLocalTributado = decimal.Zero;
        valorSaidasProducaoLiquidoLocalNTributado = decimal.Zero;

        // Returns every UEACreditoEstimulo or FMPES setting whose DataVigencia is on or before the
        // period start, not just the latest one. Two settings in force therefore produce two
        // debits, processed from the earliest effective date onward.
        var docsCreditoEstimulo = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId && c.ImpostoId == impostoSubApuracaoId
                                           && c.IndicadorApuracaoICMSid == indicadorApuracaoId && (c.CatImposto == TipoImpostoEnum.UEACreditoEstimulo.To<int>()
                                                                                               || c.CatImposto == TipoImpostoEnum.FMPES.To<int>())
                                                                                               && c.DataVigencia <= _ApuracaoStore.DataInicio)
                                           .OrderBy(c => c.DataVigencia);

        // Collects the movements created by both loops so they can be inserted together in one
        // batch at the end of the method.
        List<AjusteApuracaoMovimento> movs = new List<AjusteApuracaoMovimento>();
        foreach (var movAjuste in docsCreditoEstimulo)
        {
            // A setting only produces anything if its adjustment code exists in the adjustment
            // table with Grupo "5"; any other setting is skipped silently.
            var existeAjuste = _ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movAjuste.CodAjusteId && c.Grupo == "5");
            var codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, _ApuracaoStore.Estabelecimento.UF);

            if(existeAjuste)
            {
                var debitoEstimulo = valorDeducao;
                var aliq = movAjuste.AliqBase;
                // Rate is a percentage of the deduction, rounded to two decimals with decimal
                // Math.Round's default banker's rounding. For example, 10,000.00 at AliqBase 2.5
                // gives 250.00, and a raw 12.345 becomes 12.34.
                var valorRecolher = Math.Round((debitoEstimulo * (aliq / 100)), 2);
                    
                    // A zero rate or a zero or negative deduction yields no movement, detail or
                    // additional-information row.
                    if (valorRecolher > 0)
                    {
                        var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                        {
                            Entidade = _ApuracaoStore.EntidadeId,
                            Imposto = impostoSubApuracaoId,
                            PeriodoApuracao = periodoSubApuracaoId,
                            UF = _ApuracaoStore.Estabelecimento.UF,
                            DataDocumento = _ApuracaoStore.DataFinal,
                            AjusteApuracao = movAjuste.CodAjusteId,
                            BaseImposto = debitoEstimulo,
                            AliqImposto = aliq,
                            Valor = valorRecolher,
                            Complemento = movAjuste.Complemento,
                            IndApuracaoICMSid = indicadorApuracaoId,
                            OrigemMovimentoAjuste = true,
                            CodigoAjusteSefaz = codigoSefaz,
                            TipoImposto = 8
                        };
                        movs.Add(ajusteApuracaoMovimento);

                        // The movement is also added to the store's AjusteDaApuracaoMov
                        // collection, separately from the batch insert through movs at the end.
                        _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

                        // Unlike the movements, this detail row is written right away by Add(),
                        // once per created adjustment.
                        var adpcd = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                        // The obligation code stays "000" unless the setting has a non-blank
                        // additional-information code. Only then is the setting's own
                        // CodigoObrigacao used.
                        var codigoObrigacao = "000";
                        if (!string.IsNullOrWhiteSpace(movAjuste.CodigoInfAdicional)) //Verifica se o ajuste possui a informação Adicional vinculada
                        {
                            codigoObrigacao = movAjuste.CodigoObrigacao;
                        }

                        adpcd.PeriodoApuracaoId = periodoSubApuracaoId;
                        adpcd.UF = _ApuracaoStore.Estabelecimento.UF;
                        adpcd.IndApuracaoICMSId = indicadorApuracaoId;
                        adpcd.CodigoObrigacao = codigoObrigacao;
                        adpcd.CodigoReceita = movAjuste.CodigoReceita;
                        // Due date is the period end plus the setting's DiasVencimento; for
                        // example, a period ending on the 31st with 10 days falls due on the 10th
                        // of the next month.
                        adpcd.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(movAjuste.DiasVencimento);
                        adpcd.ValorRecolher = valorRecolher;
                        adpcd.Origem = OrigemStatusEnum.Automatico;
                        adpcd.Add();

                        if (!string.IsNullOrWhiteSpace(movAjuste.CodigoInfAdicional))
                        {
                            // The additional-information row carries the base (the deduction), not
                            // the computed amount. DescricaoInfAdicional fills both the
                            // description and the complement.
                            var adpca = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
                            adpca.PeriodoId = periodoSubApuracaoId;
                            adpca.IndApuracaoICMSId = indicadorApuracaoId;
                            adpca.CodInfAdicional = movAjuste.CodigoInfAdicional;
                            adpca.Valor = debitoEstimulo;
                            adpca.DescInfAdicional = movAjuste.DescricaoInfAdicional;
                            adpca.Complemento = movAjuste.DescricaoInfAdicional;
                            adpca.Origem = OrigemStatusEnum.Automatico;
                            adpca.Add();
                        }

                    }                        
            }        
        }

        // Second group of settings, UEAFaturamento or FTI, selected with the same entity, tax,
        // indicator and effective-date filters as the credit-stimulus settings.
        var movsAjusteFaturamentoFti = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId && c.ImpostoId == impostoSubApuracaoId
                                   && c.IndicadorApuracaoICMSid == indicadorApuracaoId && (c.CatImposto == TipoImpostoEnum.UEAFaturamento.To<int>()
                                                                                       || c.CatImposto == TipoImpostoEnum.FTI.To<int>())
                                                                                       && c.DataVigencia <= _ApuracaoStore.DataInicio)
                                   .OrderBy(c => c.DataVigencia);

        // All of the entity's sales CFOPs feed the accounting-value sums for FTI, while the
        // SalesProduction subset feeds the production sums below.
        List<BlocPCfops> cfopsVendas = DBTaxOne.GetAll<BlocPCfops>().Where(c => c.EntityId == _ApuracaoStore.EntidadeId).ToList();
        var cfopsVendasArray = cfopsVendas.Select(c => c.Cfop).ToArray();
        var cfopsVendasProducaoArray = cfopsVendas.Where(c => c.SalesProduction).Select(c => c.Cfop).ToArray();

        // Excluded CFOPs are matched against entry movements, so they are netted out of the
        // corresponding output totals.
        var cfopsExcluidos = DBTaxOne.GetAll<BlocPCfopsExclusos>().Where(c => c.EntityId == _ApuracaoStore.EntidadeId).ToList();
        var cfopsExcluidosArray = cfopsExcluidos.Select(c => c.Cfop).ToArray();
        var cfopsExcluidosProducaoArray = cfopsExcluidos.Where(c => c.SalesProduction).Select(c => c.Cfop).ToArray();

        // Gross production: output ValorMercadoria on production sales CFOPs, minus entry
        // ValorMercadoria on excluded production CFOPs.
        var valorSaidas = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteComCfops(cfopsVendasProducaoArray).Sum(c => c.ValorMercadoria);
        var valorEntradas = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteComCfops(cfopsExcluidosProducaoArray).Sum(c => c.ValorMercadoria);

        // The BensIntermediarios sums repeat the same filters but keep only rows flagged "Y", so
        // they are subsets of the gross sums.
        var valorSaidasBensIntermediarios = _ApuracaoStore.Movimentos.Where(c => c.BensIntermediarios == "Y")
                                                                              .SomenteSaidas()
                                                                              .SomenteComCfops(cfopsVendasProducaoArray)
                                                                              .Sum(c => c.ValorMercadoria);

        var valorEntradasBensIntermediarios = _ApuracaoStore.Movimentos.Where(c => c.BensIntermediarios == "Y")
                                                                        .SomenteEntradas()
                                                                        .SomenteComCfops(cfopsExcluidosProducaoArray)
                                                                        .Sum(c => c.ValorMercadoria);

        // Taxed variants add the SomenteComIcms filter to the same output and entry selections.
        var valorSaidasProducaoTributada = _ApuracaoStore.Movimentos.SomenteComIcms().SomenteSaidas().SomenteComCfops(cfopsVendasProducaoArray).Sum(c => c.ValorMercadoria);
        var valorEntradasProducaoTributada = _ApuracaoStore.Movimentos.SomenteComIcms().SomenteEntradas().SomenteComCfops(cfopsExcluidosProducaoArray).Sum(c => c.ValorMercadoria);

        var valorSaidasProducaoTributadaBensIntermediarios = _ApuracaoStore.Movimentos.Where(c => c.BensIntermediarios == "Y")
                                                                                       .SomenteComIcms()
                                                                                       .SomenteSaidas()
                                                                                       .SomenteComCfops(cfopsVendasProducaoArray)
                                                                                       .Sum(c => c.ValorMercadoria);

        var valorEtnradasProducaoTributadaBensIntermediarios = _ApuracaoStore.Movimentos.Where(c => c.BensIntermediarios == "Y")
                                                                                         .SomenteComIcms()
                                                                                         .SomenteEntradas()
                                                                                         .SomenteComCfops(cfopsExcluidosProducaoArray)
                                                                                         .Sum(c => c.ValorMercadoria);

        // Each net is clamped at zero. Example: outputs 100,000 minus entries 20,000 give 80,000.
        // The flagged rows, 30,000 minus 5,000, give 25,000, leaving a net local production of
        // 55,000.
        valorSaidasProducaoLocal = valorSaidas - valorEntradas > 0 ? valorSaidas - valorEntradas : 0;
        valorSaidasProducaoBensIntermediariosLocal = valorSaidasBensIntermediarios - valorEntradasBensIntermediarios > 0 ? valorSaidasBensIntermediarios - valorEntradasBensIntermediarios : 0;
        valorSaidasProducaoLiquidoLocal = valorSaidasProducaoLocal - valorSaidasProducaoBensIntermediariosLocal > 0 ? valorSaidasProducaoLocal - valorSaidasProducaoBensIntermediariosLocal : 0;

        // Continuing the example: taxed 60,000 minus 10,000 gives 50,000, and flagged taxed 20,000
        // minus 5,000 gives 15,000. The taxed net local production is therefore 35,000.
        var valorTotalTributado = valorSaidasProducaoTributada - valorEntradasProducaoTributada > 0 ? valorSaidasProducaoTributada - valorEntradasProducaoTributada : 0;
        var valorTotalTributadoBensIntermediarios = valorSaidasProducaoTributadaBensIntermediarios - valorEtnradasProducaoTributadaBensIntermediarios > 0 ? valorSaidasProducaoTributadaBensIntermediarios - valorEtnradasProducaoTributadaBensIntermediarios : 0;

        valorSaidasProducaoLiquidoLocalTributado = valorTotalTributado - valorTotalTributadoBensIntermediarios > 0 ? valorTotalTributado - valorTotalTributadoBensIntermediarios : 0;

        // Non-taxed value is the difference of the two nets, 55,000 minus 35,000 giving 20,000 in
        // the example. It is not clamped, so it can fall below zero when the taxed net exceeds the
        // total net.
        valorSaidasProducaoLiquidoLocalNTributado = valorSaidasProducaoLiquidoLocal - valorSaidasProducaoLiquidoLocalTributado; 

        foreach (var movAjuste in movsAjusteFaturamentoFti)
        {

            // Because the net was clamped at zero above, this effectively requires positive net
            // local production. With none, no revenue-based debit is produced, even when the FTI
            // accounting-value base below would be positive.
            if (valorSaidasProducaoLiquidoLocal > 0 ||
                valorSaidasProducaoLiquidoLocal != decimal.Zero)
            {
                // Same group "5" check as in the credit-stimulus loop; settings without a matching
                // code are skipped.
                var existeAjuste = _ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movAjuste.CodAjusteId && c.Grupo == "5");

                if (existeAjuste)
                {
                    #region Leitura Faturamento Entidade FTI de Saídas de Procução Tributada Arquivos de ambiente Varejo

                    // The default base is the non-taxed net local production computed above, which
                    // may be negative.
                    var faturamentoFti = valorSaidasProducaoLiquidoLocalNTributado;

                    // For FTI settings, when the entity flag is set, the base is instead
                    // accounting value. It is computed over outputs on any sales CFOP minus
                    // entries on any excluded CFOP, both limited to the credit-stimulus indicator.
                    // These sums use the full CFOP lists, not the production subsets.
                    if (movAjuste.CatImposto == TipoImpostoEnum.FTI.To<int>() && _entidade.CalcularFTISaidasTributadas)
                    {
                        var faturamentoIpi = _ApuracaoStore.Movimentos.SomenteSaidas()
                                                                        .SomenteComCfops(cfopsVendasArray)
                                                                        .SomenteComIndicadorCreditoEstimulo(indicadorApuracaoId)
                                                                        .Sum(c => c.ValorContabil);

                       var faturamentoDev = _ApuracaoStore.Movimentos.SomenteEntradas()
                                                                        .SomenteComCfops(cfopsExcluidosArray)
                                                                        .SomenteComIndicadorCreditoEstimulo(indicadorApuracaoId)
                                                                        .Sum(c => c.ValorContabil);

                        faturamentoFti = faturamentoIpi - faturamentoDev;
                    }

                    #endregion

                    // The base is not clamped, so this check is what stops a negative non-taxed
                    // value or a negative accounting difference from generating a debit.
                    if (faturamentoFti > 0)
                    {
                        var aliq = movAjuste.AliqBase;
                        // Example: a base of 20,000 at AliqBase 1.5 gives 300.00, rounded as in
                        // the credit-stimulus loop.
                        var valorRecolher = Math.Round((faturamentoFti * (aliq / 100)), 2);

                        if (valorRecolher > 0)
                        {
                            
                            // Same record shape as the credit-stimulus movement; only the base
                            // differs, and the Sefaz code is looked up inline here.
                            var ajusteApuracaoMovimento = new AjusteApuracaoMovimento
                            {
                                Entidade = _ApuracaoStore.EntidadeId,
                                Imposto = impostoSubApuracaoId,
                                PeriodoApuracao = periodoSubApuracaoId,
                                UF = _ApuracaoStore.Estabelecimento.UF,
                                DataDocumento = _ApuracaoStore.DataFinal,
                                AjusteApuracao = movAjuste.CodAjusteId,
                                BaseImposto = faturamentoFti,
                                AliqImposto = aliq,
                                Valor = valorRecolher,
                                Complemento = movAjuste.Complemento,
                                IndApuracaoICMSid = indicadorApuracaoId,
                                OrigemMovimentoAjuste = true,
                                CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, _ApuracaoStore.Estabelecimento.UF),
                                TipoImposto = 8
                            };
                            movs.Add(ajusteApuracaoMovimento);

                            _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

                            var adpfti = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                            // Same obligation-code rule as before: "000" unless a non-blank
                            // additional-information code is present.
                            var codigoObrigacao = "000";
                            if (!string.IsNullOrWhiteSpace(movAjuste.CodigoInfAdicional)) //Verifica se o ajuste possui a informação Adicional vinculada
                            {
                                codigoObrigacao = movAjuste.CodigoObrigacao;
                            }

                            adpfti.PeriodoApuracaoId = periodoSubApuracaoId;
                            adpfti.UF = _ApuracaoStore.Estabelecimento.UF;
                            adpfti.IndApuracaoICMSId = indicadorApuracaoId;
                            adpfti.CodigoObrigacao = codigoObrigacao;
                            adpfti.CodigoReceita = movAjuste.CodigoReceita;
                            // Due date is again the period end plus the setting's DiasVencimento.
                            adpfti.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(movAjuste.DiasVencimento);
                            adpfti.ValorRecolher = valorRecolher;
                            adpfti.Origem = OrigemStatusEnum.Automatico;
                            adpfti.Add();

                            if (!string.IsNullOrWhiteSpace(movAjuste.CodigoInfAdicional))
                            {
                                var adpca = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
                                adpca.PeriodoId = periodoSubApuracaoId;
                                adpca.IndApuracaoICMSId = indicadorApuracaoId;
                                adpca.CodInfAdicional = movAjuste.CodigoInfAdicional;
                                // Here the additional-information value is the revenue base,
                                // mirroring the use of the deduction in the first loop.
                                adpca.Valor = faturamentoFti;
                                adpca.DescInfAdicional = movAjuste.DescricaoInfAdicional;
                                adpca.Complemento = movAjuste.DescricaoInfAdicional;
                                adpca.Origem = OrigemStatusEnum.Automatico;
                                adpca.Add();
                            }
                        }
                    }
                }
            }
        }

            // All movements from both loops are inserted in one batch; when nothing qualified, an
            // empty array is passed.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(movs.ToArray());
    }


        /// <summary>
        /// Runs only for establishments whose UF is "DF" and only when the entity has
        /// DFLei5005Cfops rows; otherwise it returns before creating anything.
        /// </summary>
        private static void GerarAjusteDFLei5005(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Estabelecimento.UF != "DF") return;
            var dFLei5005Cfops = DBTaxOne.GetAll<DFLei5005Cfops>().Where(c => c.EntidadeId == apuracaoStore.EntidadeId).ToList();
            if (!dFLei5005Cfops.Any()) return;

            // Reversal adjustments are generated first, from the same CFOP configuration, before
            // any sales base is computed.
            GerarAjusteEstornoDebitoCreditoDFLei5005(apuracaoStore, dFLei5005Cfops);

            // The configured CFOPs restrict every sum below except the V3 step, which is not given
            // this list.
            var cfopsInclusosLei1005 = dFLei5005Cfops.Select(c => c.Cfop).ToArray();

            // Gerar Ajustes
            // A
            decimal valorVendaInternas = ObterValorVendasInternasParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005);

            // B
            decimal valorVendasInterestaduais = ObterValorVendasInterestaduaisParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005);

            // C = A + B
            decimal valorVendasTotaisTributadas = valorVendaInternas + valorVendasInterestaduais;

            // The entry base is computed from total C, so C must be available before this call.
            decimal valorDevolucoesCompras = ObterValorBaseEntradasParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005, valorVendasTotaisTributadas);

            // The five debit steps run in this order, each receiving C and the entry base.
            GerarAjusteOutrosDebitosDFLei5005V1(apuracaoStore, cfopsInclusosLei1005, valorVendasTotaisTributadas, valorDevolucoesCompras);
            GerarAjusteOutrosDebitosDFLei5005V2(apuracaoStore, cfopsInclusosLei1005, valorVendasTotaisTributadas, valorDevolucoesCompras);
            GerarAjusteOutrosDebitosDFLei5005V3(apuracaoStore, valorVendasTotaisTributadas, valorDevolucoesCompras);
            GerarAjusteOutrosDebitosDFLei5005V4(apuracaoStore, cfopsInclusosLei1005, valorVendasTotaisTributadas, valorDevolucoesCompras);
            GerarAjusteOutrosDebitosDFLei5005V5(apuracaoStore, cfopsInclusosLei1005, valorVendasTotaisTributadas, valorDevolucoesCompras);

            // Additional-information records are created for C, for the accounting value of
            // configured sales, and for the entry base.
            GerarInformacaoAdicionalVendasTotaisTributadasLei5005(apuracaoStore, valorVendasTotaisTributadas);

            var valorContabilVendas = ObterValorContabilVendasParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005);

            GerarInformacaoAdicionalValorContabilVendasLei5005(apuracaoStore, valorContabilVendas);
            GerarInformacaoAdicionalValorBaseEntradasLei5005(apuracaoStore, valorDevolucoesCompras);
        }

        /// <summary>
        /// Sums BaseIcms of non-cancelled internal outputs on the configured CFOPs, leaving out
        /// rows with AliqIcms 4. Example: rows with bases of 1,000 at 18 and 500 at 4 give 1,000.
        /// </summary>
        private static decimal ObterValorVendasInternasParaLeiDF5005(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            return apuracaoStore.Movimentos.Where(c => c.AliqIcms != 4)
                                .SomenteSaidas()
                                .SomenteSaidasInternas()
                                .SomenteComCfops(cfopsInclusosLei1005)
                                .SomenteNaoCancelados()
                                .Sum(c => c.BaseIcms);
        }

        /// <summary>
        /// Same filters as the internal sum but for interstate outputs. Applying the AliqIcms
        /// filter last gives the same result, since the filters are independent.
        /// </summary>
        private static decimal ObterValorVendasInterestaduaisParaLeiDF5005(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            return apuracaoStore.Movimentos.SomenteSaidas()
                                .SomenteSaidasInterestaduais()
                                .SomenteComCfops(cfopsInclusosLei1005)
                                .SomenteNaoCancelados()
                                .Where(c => c.AliqIcms != 4)
                                .Sum(c => c.BaseIcms);
        }

        /// <summary>
        /// Same as the interstate sum, except the CFOP list is the constant CFOPS_V3_LEI_DF rather
        /// than the entity's configuration.
        /// </summary>
        private static decimal ObterValorVendasInterestaduaisV3ParaLeiDF5005(IApuracaoStore apuracaoStore)
        {
            return apuracaoStore.Movimentos.SomenteSaidas()
                                .SomenteSaidasInterestaduais()
                                .SomenteComCfops(CFOPS_V3_LEI_DF)
                                .SomenteNaoCancelados()
                                .Where(c => c.AliqIcms != 4)
                                .Sum(c => c.BaseIcms);
        }
        }
}
