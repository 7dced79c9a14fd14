/*
 * Works out the DF Lei 5005 ICMS adjustments for one closing period held in an IApuracaoStore. The
 * entries-base routine sums the ICMS base of entries under the included CFOPs and scales it by
 * total taxed sales over the sales accounting value. It leaves those figures in the shared static
 * _calculoApuracaoLei5005DF. The four "outros débitos" variants each take one matching
 * configuration, weigh a slice of exits against that entries base, and, when the result is
 * positive, save one period-level adjustment that copies the shared figures plus an
 * additional-information record. The estorno routine instead writes one adjustment per qualifying
 * movement item and inserts them all in a single batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.EcfEnv.Nfce;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.ICMS;
using GaldeZa.DI.Impostos.IPI;
using GaldeZa.DI.Impostos.PIS;
using GaldeZa.DI.Impostos.Retido;
using GaldeZa.DI.ImpostosConfiguracao.CodAjuste.DAO;
using GaldeZa.DI.NotasFiscaisServicos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.ServicosPeriodo;
using GaldeZa.Dominio.AjusteApuracaoMov;
using TaxOne.InfraEstrutura.BancoDeDados.DAO;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
	public partial class ServicoDeEncerramentoApuracaoPeriodo
	{
        /// <summary>
        /// Returns the scaled entries base that the V1–V4 debit calculations take as
        /// valorBaseEntradas. It also fills the shared calculation fields, so it must run before
        /// them for their adjustments to carry this period's figures.
        /// </summary>
        private static decimal ObterValorBaseEntradasParaLeiDF5005(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005, decimal vendasTotaisTributadas)
        {
            // Unscaled base: the sum of BaseIcms over the filtered entries, later stored as BCO.
            decimal valorBase = ObterMovimentosEntradasParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005).Sum(c => c.BaseIcms);

            // Receives the raw summed base, before any scaling by the sales ratio.
            GerarInformacaoAdicionalValorBaseReduzidaLei5005(apuracaoStore, valorBase);

            // VCV, the divisor of the sales ratio used in the next step.
            decimal valorContabilVendas = ObterValorContabilVendasParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005);

            // Example: base 10000.00, taxed sales 6000.00 and accounting sales 8000.00 give 10000
            // × 0.75 = 7500.00.
            decimal valorBaseEntradas = CalcularValorBaseEntradasParaLeiDF5005(valorBase, vendasTotaisTributadas, valorContabilVendas);

            // The V1–V4 methods read these four values back from the shared object when they build
            // their adjustment rows.
            AtualizarCalculoApuracaoLei5005DF(valorBaseEntradas, valorContabilVendas, valorBase, vendasTotaisTributadas);

            return valorBaseEntradas;
        }

        /// <summary>
        /// Entries limited to the included CFOPs, with an optional exclusion controlled by an
        /// entity-level flag.
        /// </summary>
        private static IEnumerable<Movimento> ObterMovimentosEntradasParaLeiDF5005(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            var movimentos = apuracaoStore.Movimentos.SomenteEntradas().SomenteComCfops(cfopsInclusosLei1005);

            if (_entidade.DesconsiderarEntradaInterestadual4EstCreditoICMSLei5005)
            {
                // Drops only CFOP exactly "2102" at a 4% rate; the estorno filter under the same
                // flag removes any 4% entry whose CFOP starts with "2".
                movimentos = movimentos.Where(c => !(c.AliqIcms == 4 && c.Cfop == "2102"));
            }

            return movimentos;
        }

        private static decimal ObterValorContabilVendasParaLeiDF5005(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            // Sums ValorContabil, not the ICMS base, over non-cancelled exits with included CFOPs,
            // leaving out every movement taxed at 4%.
            return apuracaoStore.Movimentos.Where(c => c.AliqIcms != 4).SomenteSaidas().SomenteComCfops(cfopsInclusosLei1005).SomenteNaoCancelados().Sum(c => c.ValorContabil);
        }

        private static decimal CalcularValorBaseEntradasParaLeiDF5005(decimal valorBaseReduzida, decimal vendasTotaisTributadas, decimal valorContabilVendas)
        {
            // Zero or negative accounting sales yield a base of zero, which also avoids dividing
            // by zero in the next line.
            if (!(valorContabilVendas > 0)) return 0;

            // The ratio is computed first and the product is rounded to two places; for example,
            // 1234.56 × (500 / 700) rounds to 881.83.
            return Math.Round(valorBaseReduzida * (vendasTotaisTributadas / valorContabilVendas), 2);
        }

        private static void AtualizarCalculoApuracaoLei5005DF(decimal valorBaseEntradas, decimal valorContabilVendas, decimal valorBaseReduzida, decimal vendasTotaisTributadas)
        {
            _calculoApuracaoLei5005DF.BaseEntradas = valorBaseEntradas;
            _calculoApuracaoLei5005DF.VCV = valorContabilVendas;
            _calculoApuracaoLei5005DF.BCO = valorBaseReduzida;
            _calculoApuracaoLei5005DF.VTB = vendasTotaisTributadas;
        }

        #region => ESTORNO

        /// <summary>
        /// Creates one estorno adjustment per qualifying movement item for each configured credit
        /// or debit estorno rule. Each row is both kept in the store and persisted at the end.
        /// </summary>
        private static void GerarAjusteEstornoDebitoCreditoDFLei5005(IApuracaoStore apuracaoStore, List<DFLei5005Cfops> cfopsDFLei5005)
        {
            string ufEst = apuracaoStore.Estabelecimento.UF;

            // Selects every configuration effective on or before the period start, oldest first.
            // Two rules of the same category therefore both produce rows.
            var impostosMovimentoAjuste = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
            c.EntidadeId == apuracaoStore.EntidadeId
            && c.ImpostoId == apuracaoStore.ImpostoId
            && (c.CatImposto == TipoImpostoEnum.ICMSEstornoCreditoDFLei5005.To<int>() || c.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoDFLei5005.To<int>())
            && c.DataVigencia <= apuracaoStore.DataInicio).OrderBy(c => c.DataVigencia);

            List<AjusteApuracaoMovimento> listaDeAjuste = new List<AjusteApuracaoMovimento>();

            foreach (MovimentoAjusteVinculado movLei5005 in impostosMovimentoAjuste)
            {
                // Looked up once per configuration and reused for all of its items.
                string codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movLei5005.CodAjusteId, ufEst);
                foreach (Movimento movimento in FiltroMovimentos(apuracaoStore, movLei5005, cfopsDFLei5005))
                {
                    // For configurations with IndOperacao 1, movements at a 4% ICMS rate produce
                    // no estorno row.
                    if (movLei5005.IndOperacao == 1 && movimento.AliqIcms == 4)
                        continue;

                    // Each row mirrors one document item: identity, base, rate and ICMS value come
                    // from the movement, and the adjustment code, complement and indicator come
                    // from the configuration.
                    AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

                    ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
                    ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
                    ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
                    ajusteApuracaoMovimento.UF = ufEst;
                    ajusteApuracaoMovimento.DataDocumento = movimento.DocLanc;
                    ajusteApuracaoMovimento.ObjType = movimento.ObjType;
                    ajusteApuracaoMovimento.DocEntry = movimento.DocEntry;
                    ajusteApuracaoMovimento.Serie = movimento.SeriesStr;
                    ajusteApuracaoMovimento.ModeloFiscal = movimento.Model;
                    ajusteApuracaoMovimento.SubSerie = movimento.SubStr;
                    // Serial is converted to text because NumeroDocumento is a string.
                    ajusteApuracaoMovimento.NumeroDocumento = movimento.Serial.To<string>();
                    ajusteApuracaoMovimento.ChaveAcesso = movimento.ChaveNfe;
                    ajusteApuracaoMovimento.Item = movimento.Item;
                    ajusteApuracaoMovimento.BaseImposto = movimento.BaseIcms;
                    ajusteApuracaoMovimento.AliqImposto = movimento.AliqIcms;
                    ajusteApuracaoMovimento.Valor = movimento.ValorIcms;
                    ajusteApuracaoMovimento.AjusteApuracao = movLei5005.CodAjusteId;
                    ajusteApuracaoMovimento.Complemento = movLei5005.Complemento;
                    ajusteApuracaoMovimento.IndicadorOperacao = movLei5005.IndOperacao;
                    ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                    ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
                    ajusteApuracaoMovimento.TipoImposto = (int)TipoImpostoOrigemAjuste.ICMS;
                    listaDeAjuste.Add(ajusteApuracaoMovimento);
                    // Added to the store right away so later steps in the same run see it, while
                    // persistence waits for the batch below.
                    apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);
                }
            }

            // A single batch insert after both loops; it runs even when no configuration or
            // movement produced a row.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(listaDeAjuste.ToArray());

        }

        /// <summary>
        /// Candidates for one estorno rule: non-cancelled movements on the same operation side as
        /// the rule, with a positive ICMS value.
        /// </summary>
        private static List<Movimento> FiltroMovimentos(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movLei5005, List<DFLei5005Cfops> cfopsDFLei5005)
        {
            // Materialised as a List so that RemoveAll can prune it in place; movements with zero
            // ICMS never qualify.
            List<Movimento> movimentos = apuracaoStore.Movimentos
                                        .SomenteNaoCancelados()
                                        .Where(m => m.IndicadorOperacao.To<int>() == movLei5005.IndOperacao
                                                 && m.ValorIcms > decimal.Zero).ToList();

            if (_entidade.DesconsiderarEntradaInterestadual4EstCreditoICMSLei5005)
            {
                // With the entity flag set, every 4% entry whose CFOP begins with "2" is removed,
                // not only "2102".
                movimentos.RemoveAll(m => m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                                            && m.AliqIcms == 4
                                            && m.Cfop.StartsWith("2"));
            }

            // An empty CFOP list means no CFOP restriction at all.
            if (cfopsDFLei5005.Any())
            {
                // Only this entity's movements need a CFOP from the list; movements tagged with
                // another entity are kept as they are.
                movimentos.RemoveAll(m => m.Entidade == apuracaoStore.EntidadeId &&
                                          cfopsDFLei5005.All(c => c.Cfop != m.Cfop));
            }

            return movimentos;
        }

        #endregion

        /// <summary>
        /// Debit for internal exits without beverage NCM: 13% of their base minus 12% of the share
        /// of the entries base allotted to them by base over taxed sales.
        /// </summary>
        private static void GerarAjusteOutrosDebitosDFLei5005V1(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005, decimal vendasTotaisTributadas, decimal valorBaseEntradas)
        {
            // FirstOrDefault without ordering: if several configurations qualify, the one taken
            // depends on the store's order. With none, the method writes nothing.
            var movLei5005 = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
                            c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.ICMSOutroDebitoDFLei5005V1.To<int>()
                            && c.DataVigencia <= apuracaoStore.DataInicio).FirstOrDefault();

            if (movLei5005 == null)
                return;

            string ufEst = apuracaoStore.Estabelecimento.UF;

            // Non-4% internal exits under the included CFOPs that are not cancelled and carry no
            // beverage NCM.
            var valorIcms = apuracaoStore.Movimentos.Where(c => c.AliqIcms != 4).SomenteSaidas().SomenteSaidasInternas().SomenteComCfops(cfopsInclusosLei1005).SomenteNaoCancelados().SemNCMBebidas();

            decimal valorBase = valorIcms.Sum(c => c.BaseIcms);

            decimal aliqLimiteIcmsContribuinte = 13.00m/100;

            decimal aliqLimiteIcmsNaoContribuinte = 12.00m/100;

            // Example: base 5000, taxed sales 6000 and entries base 3000 give 650 − 3000 ×
            // (5000/6000) × 0.12 = 350.00. Taxed sales of zero with a positive base make the
            // decimal division throw DivideByZeroException.
            decimal valorFinalMov = valorBase > 0 ? Math.Round((valorBase * aliqLimiteIcmsContribuinte) - (valorBaseEntradas * (valorBase / vendasTotaisTributadas) * aliqLimiteIcmsNaoContribuinte), 2) : 0;

            // A zero or negative result writes nothing and leaves the shared VIVInt as it was.
            if (valorFinalMov <= decimal.Zero)
                return;

            // Overwrites the shared VIVInt, so each variant that reaches this point replaces the
            // previous value.
            _calculoApuracaoLei5005DF.VIVInt = valorBase;

            string codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movLei5005.CodAjusteId, ufEst);

            AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.UF = ufEst;
            // A period-level row dated at the period end, with no document or item fields.
            ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataFinal;
            ajusteApuracaoMovimento.Valor = valorFinalMov;
            ajusteApuracaoMovimento.AjusteApuracao = movLei5005.CodAjusteId;
            ajusteApuracaoMovimento.Complemento = movLei5005.Complemento;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            // These values are copied from the shared object; they hold whatever the entries-base
            // routine last stored.
            ajusteApuracaoMovimento.VIVInt = _calculoApuracaoLei5005DF.VIVInt;
            ajusteApuracaoMovimento.VTB = _calculoApuracaoLei5005DF.VTB;
            ajusteApuracaoMovimento.BaseEntradas = _calculoApuracaoLei5005DF.BaseEntradas;
            ajusteApuracaoMovimento.BCO = _calculoApuracaoLei5005DF.BCO;
            ajusteApuracaoMovimento.VCV = _calculoApuracaoLei5005DF.VCV;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = (int)TipoImpostoOrigemAjuste.ICMS;

            // Persisted one at a time, unlike the batch used for estorno rows.
            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);


            // Records the slice's base under a fixed code as an automatic additional-information
            // entry for the period.
            var infAdicional = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            infAdicional.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            infAdicional.CodInfAdicional = "DF000036";
            infAdicional.Valor = valorBase;
            infAdicional.DescInfAdicional = "Valor de VTB1";
            infAdicional.Complemento = "Valor de VTB1";
            infAdicional.Origem = OrigemStatusEnum.Automatico;
            infAdicional.Add();
        }

        /// <summary>
        /// Same flow as V1, but for exits with beverage NCM, with a 15% limit in place of 13%.
        /// </summary>
        private static void GerarAjusteOutrosDebitosDFLei5005V2(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005, decimal vendasTotaisTributadas, decimal valorBaseEntradas)
        {
            var movLei5005 = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
                            c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.ICMSOutroDebitoDFLei5005V2.To<int>()
                            && c.DataVigencia <= apuracaoStore.DataInicio).FirstOrDefault();

            if (movLei5005 == null)
                return;

            string ufEst = apuracaoStore.Estabelecimento.UF;

            // Identical to the V1 chain except that ComNCMBebidas replaces SemNCMBebidas.
            var valorIcms = apuracaoStore.Movimentos.Where(c => c.AliqIcms != 4).SomenteSaidas().SomenteSaidasInternas().SomenteComCfops(cfopsInclusosLei1005).SomenteNaoCancelados().ComNCMBebidas();

            decimal valorBase = valorIcms.Sum(c => c.BaseIcms);

            decimal aliqLimiteIcmsBebidas = 15.00m / 100;

            decimal aliqLimiteIcmsNaoContribuinte = 12.00m / 100;

            // Example: base 2000, taxed sales 6000 and entries base 3000 give 300 − 3000 ×
            // (2000/6000) × 0.12 = 300 − 120 = 180.00.
            decimal valorFinalMov = valorBase > 0 ? Math.Round((valorBase * aliqLimiteIcmsBebidas) - (valorBaseEntradas * (valorBase / vendasTotaisTributadas) * aliqLimiteIcmsNaoContribuinte), 2) : 0;

            if (valorFinalMov <= decimal.Zero)
                return;

            string codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movLei5005.CodAjusteId, ufEst);

            AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

            // As in V1, the shared VIVInt changes only after the result has proved positive.
            _calculoApuracaoLei5005DF.VIVInt = valorBase;
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.UF = ufEst;
            ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataFinal;
            ajusteApuracaoMovimento.Valor = valorFinalMov;
            ajusteApuracaoMovimento.AjusteApuracao = movLei5005.CodAjusteId;
            ajusteApuracaoMovimento.Complemento = movLei5005.Complemento;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.VIVInt = _calculoApuracaoLei5005DF.VIVInt;
            ajusteApuracaoMovimento.VTB = _calculoApuracaoLei5005DF.VTB;
            ajusteApuracaoMovimento.BaseEntradas = _calculoApuracaoLei5005DF.BaseEntradas;
            ajusteApuracaoMovimento.BCO = _calculoApuracaoLei5005DF.BCO;
            ajusteApuracaoMovimento.VCV = _calculoApuracaoLei5005DF.VCV;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = (int)TipoImpostoOrigemAjuste.ICMS;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

            // Same automatic record as in V1, under code DF000037.
            var infAdicional = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            infAdicional.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            infAdicional.CodInfAdicional = "DF000037";
            infAdicional.Valor = valorBase;
            infAdicional.DescInfAdicional = "Valor de VTB2";
            infAdicional.Complemento = "Valor de VTB2";
            infAdicional.Origem = OrigemStatusEnum.Automatico;
            infAdicional.Add();

        }

        /// <summary>
        /// Debit for interstate exits under the fixed CFOP set CFOPS_V3_LEI_DF, so it takes no
        /// included-CFOP list.
        /// </summary>
        private static void GerarAjusteOutrosDebitosDFLei5005V3(IApuracaoStore apuracaoStore, decimal vendasTotaisTributadas, decimal valorBaseEntradas)
        {
            var movLei5005 = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
                            c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.ICMSOutroDebitoDFLei5005V3.To<int>()
                            && c.DataVigencia <= apuracaoStore.DataInicio).FirstOrDefault();

            if (movLei5005 == null)
                return;

            string ufEst = apuracaoStore.Estabelecimento.UF;

            // Non-4% non-cancelled interstate exits limited to CFOPS_V3_LEI_DF rather than to the
            // caller's list.
            var valorIcms = apuracaoStore.Movimentos.Where(c => c.AliqIcms != 4).SomenteSaidas().SomenteInterestaduais().SomenteComCfops(CFOPS_V3_LEI_DF).SomenteNaoCancelados();

            decimal valorBase = valorIcms.Sum(c => c.BaseIcms);

            decimal aliq = 12.00m / 100;

            // Both rates are 12%, so the result equals base × 0.12 × (1 − entries base / taxed
            // sales). It is positive only when the entries base is below taxed sales. Example:
            // base 1000, entries base 3000 and taxed sales 6000 give 60.00.
            decimal valorFinalMov = valorBase > 0 ? Math.Round((valorBase * aliq) - (valorBaseEntradas * (valorBase / vendasTotaisTributadas) * aliq), 2) : 0;

            if (valorFinalMov <= decimal.Zero)
                return;

            string codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movLei5005.CodAjusteId, ufEst);

            AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

            _calculoApuracaoLei5005DF.VIVInt = valorBase;
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.UF = ufEst;
            ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataFinal;
            ajusteApuracaoMovimento.Valor = valorFinalMov;
            ajusteApuracaoMovimento.AjusteApuracao = movLei5005.CodAjusteId;
            ajusteApuracaoMovimento.Complemento = movLei5005.Complemento;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.VIVInt = _calculoApuracaoLei5005DF.VIVInt;
            ajusteApuracaoMovimento.VTB = _calculoApuracaoLei5005DF.VTB;
            ajusteApuracaoMovimento.BaseEntradas = _calculoApuracaoLei5005DF.BaseEntradas;
            ajusteApuracaoMovimento.BCO = _calculoApuracaoLei5005DF.BCO;
            ajusteApuracaoMovimento.VCV = _calculoApuracaoLei5005DF.VCV;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = (int)TipoImpostoOrigemAjuste.ICMS;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

            var infAdicional = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            infAdicional.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            // Automatic additional-information record for this variant, under code DF000038.
            infAdicional.CodInfAdicional = "DF000038";
            infAdicional.Valor = valorBase;
            infAdicional.DescInfAdicional = "Valor de VTB3";
            infAdicional.Complemento = "Valor de VTB3";
            infAdicional.Origem = OrigemStatusEnum.Automatico;
            infAdicional.Add();
        }

        /// <summary>
        /// Debit at 12% whose base comes from a separate proportional helper instead of a filtered
        /// sum of movements.
        /// </summary>
        private static void GerarAjusteOutrosDebitosDFLei5005V4(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005, decimal vendasTotaisTributadas, decimal valorBaseEntradas)
        {
            var movLei5005 = apuracaoStore.ImpostosMovimentoAjuste.Where(c =>
                            c.EntidadeId == apuracaoStore.EntidadeId
                            && c.ImpostoId == apuracaoStore.ImpostoId
                            && c.CatImposto == TipoImpostoEnum.ICMSOutroDebitoDFLei5005V4.To<int>()
                            && c.DataVigencia <= apuracaoStore.DataInicio).FirstOrDefault();

            if (movLei5005 == null)
                return;

            string ufEst = apuracaoStore.Estabelecimento.UF;

            decimal aliq = 12.00m / 100;

            // The value returned here becomes both the debit base and the shared VIVInt.
            decimal valorBase = ObterValorProporcionalDeSaidaEmRelacaoEntrasdaDe12PorCento(apuracaoStore, cfopsInclusosLei1005);

            // Same formula as V3: a positive result needs the entries base to be below taxed
            // sales.
            decimal valorFinalMov = valorBase > 0 ? Math.Round((valorBase * aliq) - (valorBaseEntradas * (valorBase / vendasTotaisTributadas) * aliq), 2) : 0;

            if (valorFinalMov <= decimal.Zero)
                return;

            string codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movLei5005.CodAjusteId, ufEst);

            AjusteApuracaoMovimento ajusteApuracaoMovimento = new AjusteApuracaoMovimento();

            _calculoApuracaoLei5005DF.VIVInt = valorBase;
            ajusteApuracaoMovimento.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMovimento.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMovimento.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMovimento.UF = ufEst;
            ajusteApuracaoMovimento.DataDocumento = apuracaoStore.DataFinal;
            ajusteApuracaoMovimento.Valor = valorFinalMov;
            ajusteApuracaoMovimento.AjusteApuracao = movLei5005.CodAjusteId;
            ajusteApuracaoMovimento.Complemento = movLei5005.Complemento;
            ajusteApuracaoMovimento.OrigemMovimentoAjuste = true;
            ajusteApuracaoMovimento.VIVInt = _calculoApuracaoLei5005DF.VIVInt;
            ajusteApuracaoMovimento.VTB = _calculoApuracaoLei5005DF.VTB;
            ajusteApuracaoMovimento.BaseEntradas = _calculoApuracaoLei5005DF.BaseEntradas;
            ajusteApuracaoMovimento.BCO = _calculoApuracaoLei5005DF.BCO;
            ajusteApuracaoMovimento.VCV = _calculoApuracaoLei5005DF.VCV;
            ajusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefaz;
            ajusteApuracaoMovimento.TipoImposto = (int)TipoImpostoOrigemAjuste.ICMS;

            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMovimento);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMovimento);

            var infAdicional = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            infAdicional.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            // Automatic additional-information record for this variant, under code DF000039.
            infAdicional.CodInfAdicional = "DF000039";
            infAdicional.Valor = valorBase;
            infAdicional.DescInfAdicional = "Valor de VTB4";
            infAdicional.Complemento = "Valor de VTB4";
            infAdicional.Origem = OrigemStatusEnum.Automatico;
            infAdicional.Add();
        }		
	}
}
