/*
 * Produces the GIAF 1960, 1970 and 1980 records for an entity flagged for GIAF during the closing
 * of the ICMS apuração. Only period movements whose additional-information code contains "PE" are
 * used. Characters 2-3 of that code select the record ("01", "03", "04"), characters 4-5 give the
 * sub-apuração indicator, and characters 6-7 send amounts either to the non-incentivized totals
 * ("01") or to the incentivized totals ("02"). For PRODEPE entities, the 1960 movements are routed
 * by sub-apuração digit to separate calculations, and the records from those calculations are
 * turned into linked adjustment movements. Each 1960 and 1970 record is saved through DBGaldeZa as
 * soon as it is computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private void EncerrarGIAF(IApuracaoStore apuracaoStore, decimal valorSaldoApuracao)
        {
            //verificar se entidade tem aplicação de PE
            Entidade entidade = DBGaldeZa.CreateObject<Entidade>();
            // The entity is reloaded by key to read its GIAF flag, its PRODEPE flag and its 1960
            // rate.
            entidade.ID = apuracaoStore.EntidadeId;
            entidade.GetByKey();

            if (entidade.ApurarGIAFApuracaoICMS)
            {
                // The period balance is used only by the 1980 record. The 1960 step adds PRODEPE
                // adjustments to the store, but neither the 1970 step nor the 1980 step reads
                // them.
                AdicionarGIAF1960(apuracaoStore, entidade);
                AdicionarGIAF1970(apuracaoStore);
                AdicionarGIAF1980(apuracaoStore, valorSaldoApuracao);
            }
        }

        private void AdicionarGIAF1960(IApuracaoStore apuracaoStore, Entidade entidade)
        {
            //1960 - O registro de subapuração do ICMS é de preenchimento obrigatório, desde que esteja sendo lançado pelo menos um registro no quadro único ou nos subquadros existentes neste registro.
            var movimentosGIAF =
                apuracaoStore.Movimentos.Where(c => c.CodigoInfAdicional.Length > 0 && c.CodigoInfAdicional.Contains("PE")).ToList().SomenteNaoCancelados().ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("01"))
                    .ToList();

            // Routes by character 5, the last digit of the sub-apuração: "0" goes to the plain
            // calculation, "3" and "4" go to their own calculations, and any other digit produces
            // no 1960 record in this branch. The else branch sends every movement to the plain
            // calculation.
            if (entidade.AplicarCreditoPresumidoPRODEPE && entidade.ApurarGIAFApuracaoICMS)
            {
                var movImentosSubApura101 = movimentosGIAF.Where(x => x.CodigoInfAdicional.Substring(5, 1) == "0").ToList();
                var movimentosSubApura103 = movimentosGIAF.Where(x => x.CodigoInfAdicional.Substring(5, 1) == "3").ToList();
                var movimentosSubApura104 = movimentosGIAF.Where(x => x.CodigoInfAdicional.Substring(5, 1) == "4").ToList();

                var percentaulCreditoPresumido = entidade.Aliquota1960;

                var registros1960 = new List<SpedFiscal1960>();
                // Sub-apurações 3 and 4 run before GerarAjustesPRODEPE, so the store adjustments
                // they subtract do not yet include the PRODEPE adjustments created here. Only
                // their records enter registros1960; plain-path records never feed those
                // adjustments.
                AdicionarMov1960SubApuracao3(apuracaoStore, movimentosSubApura103, percentaulCreditoPresumido,
                    registros1960);
                AdicionarMov1960SubApuracao4(apuracaoStore, movimentosSubApura104, percentaulCreditoPresumido,
                    registros1960);

                AdicionarMov1960SubApuracao(apuracaoStore, movImentosSubApura101);

                GerarAjustesPRODEPE(apuracaoStore, registros1960);
            }
            else
            {
                AdicionarMov1960SubApuracao(apuracaoStore, movimentosGIAF);
            }
        }

        private void
            GerarAjustesPRODEPE(IApuracaoStore apuracaoStore,
                List<SpedFiscal1960> registro1960) //adiciona ajustes de apuração vinculados
        {
            // Keeps the linked adjustments of either PRODEPE category that are in force at the
            // period start and have a non-empty code, because the code is what links them to 1960
            // records.
            var ajustesAplicaveis = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
                c.EntidadeId == apuracaoStore.EntidadeId && c.ImpostoId == apuracaoStore.ImpostoId
                                                         && (c.CatImposto == TipoImpostoEnum
                                                             .CreditoPresumidoPRODEPE.To<int>() ||
                                                             c.CatImposto == TipoImpostoEnum
                                                                 .CréditoPresumidoPRODEPEForadoNordeste.To<int>())
                                                         && c.DataVigencia <= apuracaoStore.DataInicio
                                                         && !string.IsNullOrEmpty(c.CodigoInfAdicional)).ToList();

            if (!ajustesAplicaveis.Any())
                return;

            // One adjustment is created for every applicable linked adjustment, collected for a
            // single batch insert and also added to the store.
            List<Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento> lote = new List<AjusteApuracaoMovimento>();
            foreach (var movAjuste in ajustesAplicaveis)
            {
                var ajuste = new AjusteApuracaoMovimento();

                ajuste.Entidade = apuracaoStore.EntidadeId;
                ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
                ajuste.Imposto = apuracaoStore.ImpostoId;
                ajuste.UF = apuracaoStore.Estabelecimento.UF;
                ajuste.OrigemMovimentoAjuste = true;
                ajuste.AjusteApuracao = movAjuste.CodAjusteId.ToString();
                // The document date is the period start and the period id comes from the store,
                // unlike the stimulus reversal, which receives its sub-apuração period as a
                // parameter.
                ajuste.DataDocumento = apuracaoStore.DataInicio;
                ajuste.NumeroDeclaracao = movAjuste.NumeroDeclaracao;
                ajuste.Complemento = movAjuste.Complemento;
                // Category 79 takes the summed CreditoPresumido of the 1960 records with the same
                // code. Any other category takes their credit on exits outside the Northeast. With
                // no matching record, the value is 0 and the adjustment is still created.
                ajuste.Valor = movAjuste.CatImposto == 79
                    ? registro1960.Where(c => c.CodInfAdicional == movAjuste.CodigoInfAdicional).Sum(c =>
                        c.CreditoPresumido)
                    : registro1960.Where(c => c.CodInfAdicional == movAjuste.CodigoInfAdicional).Sum(c =>
                        c.CreditoPresumidoSaidasIncentivadasPIForaNordeste);
                ajuste.CodInfAdicional = movAjuste.CodigoInfAdicional;
                ajuste.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movAjuste.CodAjusteId,
                    apuracaoStore.Estabelecimento.UF);
                ajuste.TipoImposto = 1;
                lote.Add(ajuste);
                apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(lote.ToArray());
        }

        /// <summary>
        /// Plain 1960 calculation with no presumed credit. The percentage and both credits are
        /// zero, so SaldoDevedorICMSAposDeducoes equals the debt before deductions. Groups use the
        /// full additional-information code, and each group yields one saved record.
        /// </summary>
        private void AdicionarMov1960SubApuracao(IApuracaoStore apuracaoStore, List<Movimento> movimentosGIAF)
        {
            foreach (var mov1960 in movimentosGIAF.ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("01"))
                         .ToList().GroupBy(x => x.CodigoInfAdicional))
            {
                SpedFiscal1960 registro1960 = DBGaldeZa.CreateObject<SpedFiscal1960>();
                // The sub-apuração indicator is characters 4-5 of the group code.
                registro1960.IndicadorSubApuracao = mov1960.Key.Substring(4, 2);

                registro1960.CodInfAdicional = mov1960.Key;

                registro1960.PercentualCreditoPresumido = 0;

                registro1960.SaidasIncentivadasPI = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                    .Sum(c => c.ValorContabil);

                registro1960.SaidasNaoIncentivadasPI = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                    .Sum(c => c.ValorContabil);

                var movsSaidasIncentivadas = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).ToList();

                decimal valorForaNordeste = 0;

                // A sale counts as outside the Northeast when its Estado is not in the service's
                // UFEstadosNE list.
                foreach (var mov in movsSaidasIncentivadas)
                {
                    if (!_spedFiscalGIAFService.UFEstadosNE.Contains(mov.Estado))
                        valorForaNordeste += mov.ValorContabil;
                }

                registro1960.SaidasIncentivadasPIParaForaNordeste = valorForaNordeste;

                // The debt here is only the ICMS on "01" and "02" exits; unlike sub-apurações 3
                // and 4, entries and adjustments are not subtracted.
                registro1960.SaldoDevedorICMSAntesDeducoesIncentivo = mov1960
                    .Where(c => (c.CodigoInfAdicional.Substring(6, 2).Contains("02") ||
                                 c.CodigoInfAdicional.Substring(6, 2).Contains("01")) &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                    .Sum(c => c.ValorIcms);

                registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste = 0;

                registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorIcms);

                registro1960.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste =
                    registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI -
                    registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste;

                registro1960.CreditoPresumido = 0;
                var deducaoIncentivoIndustria = registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste +
                                                registro1960.CreditoPresumido;
                registro1960.DeducaoIncentivoIndustria = deducaoIncentivoIndustria;
                registro1960.SaldoDevedorICMSAposDeducoes = registro1960.SaldoDevedorICMSAntesDeducoesIncentivo -
                                                            registro1960.DeducaoIncentivoIndustria;
                registro1960.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
                registro1960.EntidadeId = apuracaoStore.EntidadeId;
                registro1960.DataLancamento = apuracaoStore.DataInicio;

                DBGaldeZa.Save(registro1960);
            }
        }

        /// <summary>
        /// Sub-apuração 3 calculation: it grants a credit on incentivized exits outside the
        /// Northeast and a presumed credit at the entity's 1960 rate. Each record is saved and also
        /// appended to registros1960 for GerarAjustesPRODEPE.
        /// </summary>
        private void AdicionarMov1960SubApuracao3(IApuracaoStore apuracaoStore, List<Movimento> movimentosGIAF,
            decimal percentaulCreditoPresumido, List<SpedFiscal1960> registros1960)
        {
            foreach (var mov1960 in movimentosGIAF.ToList().Where(c => c.CodigoInfAdicional.Substring(2, 2).Contains("01"))
                         .ToList().GroupBy(c => c.CodigoInfAdicional).ToList())
            {
                // Sums every store adjustment whose CodInfAdicional matches the group code,
                // ignoring case. This includes adjustments added earlier in the same closing.
                var ajustesPRODEPE = apuracaoStore.AjusteDaApuracaoMov
                    .Where(x => x.CodInfAdicional.ToUpper() == mov1960.Key.ToUpper())?.Sum(x => x.Valor) ?? 0;

                SpedFiscal1960 registro1960 = DBGaldeZa.CreateObject<SpedFiscal1960>();
                registro1960.IndicadorSubApuracao = mov1960.Key.Substring(4, 2);
                registro1960.CodInfAdicional = mov1960.Key;
                registro1960.PercentualCreditoPresumido = percentaulCreditoPresumido;
                registro1960.SaidasIncentivadasPI = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);
                registro1960.SaidasNaoIncentivadasPI = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("01") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(c => c.ValorContabil);

                var movsSaidasIncentivadas = mov1960
                    .Where(c => c.CodigoInfAdicional.Substring(6, 2).Contains("02") &&
                                c.IndicadorOperacao == IndicadorOperacaoEnum.Saida).ToList();

                decimal valorForaNordeste = 0;

                foreach (var mov in movsSaidasIncentivadas)
                {
                    if (!_spedFiscalGIAFService.UFEstadosNE.Contains(mov.Estado))
                        valorForaNordeste += mov.ValorContabil;
                }

                registro1960.SaidasIncentivadasPIParaForaNordeste = valorForaNordeste;
                var valorICMSSaídas = mov1960
                    .Where(m => (m.CodigoInfAdicional.Substring(6, 2).Contains("02") ||
                                 m.CodigoInfAdicional.Substring(6, 2).Contains("01")) &&
                                m.IndicadorOperacao == IndicadorOperacaoEnum.Saida).Sum(m => m.ValorIcms);

                var valorICMSentradas = mov1960
                    .Where(m => (m.CodigoInfAdicional.Substring(6, 2).Contains("02") ||
                                 m.CodigoInfAdicional.Substring(6, 2).Contains("01")) &&
                                m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(m => m.ValorIcms);

                // Example: exit ICMS 10000 minus entry ICMS 4000 minus adjustments 1000 gives a
                // debt of 5000.
                registro1960.SaldoDevedorICMSAntesDeducoesIncentivo =
                    valorICMSSaídas - valorICMSentradas - ajustesPRODEPE;



                registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI =
                    registro1960.SaldoDevedorICMSAntesDeducoesIncentivo;

                // The credit is 5% of outside-Northeast exits, capped at the debt and zero when
                // there is no debt. Example: outside-Northeast exits of 20000 give min(1000, 5000)
                // = 1000.
                registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste =
                    registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI <= 0
                        ? 0
                        : (decimal)Math.Min(
                            registro1960.SaidasIncentivadasPIParaForaNordeste * (decimal)0.05,
                            registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI);

                registro1960.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste =
                    registro1960.SaldoDevedorICMSRelativoFaixaIncentivadaPI -
                    registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste;

                // Continuing the example with a rate of 75: base 5000 - 1000 = 4000, calculated
                // 3000, not applied 1000. Then 5000 × 0.15 - 1000 = -250 is clamped to 0, so
                // CreditoPresumido is 3000 and the debt after deductions is 5000 - 4000 = 1000.
                var valorBaseCalculo = (valorICMSSaídas - valorICMSentradas - ajustesPRODEPE) -
                                       registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste;
                var valorCalculado = valorBaseCalculo * (percentaulCreditoPresumido / 100);

                var valorNãoAplicado = valorBaseCalculo - valorCalculado;
                var valorNormalApurado = ((valorICMSSaídas - valorICMSentradas - ajustesPRODEPE) * (decimal)0.15) - valorNãoAplicado;

                registro1960.CreditoPresumido = valorCalculado - Math.Max(valorNormalApurado, 0);
                var deducaoIncentivoIndustria = registro1960.CreditoPresumidoSaidasIncentivadasPIForaNordeste +
                                                registro1960.CreditoPresumido;
                registro1960.DeducaoIncentivoIndustria = deducaoIncentivoIndustria;
                registro1960.SaldoDevedorICMSAposDeducoes = registro1960.SaldoDevedorICMSAntesDeducoesIncentivo -
                                                            registro1960.DeducaoIncentivoIndustria;
                registro1960.PeriodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
                registro1960.EntidadeId = apuracaoStore.EntidadeId;
                registro1960.DataLancamento = apuracaoStore.DataInicio;
                DBGaldeZa.Save(registro1960);
                registros1960.Add(registro1960);
            }
        }


    }
}
