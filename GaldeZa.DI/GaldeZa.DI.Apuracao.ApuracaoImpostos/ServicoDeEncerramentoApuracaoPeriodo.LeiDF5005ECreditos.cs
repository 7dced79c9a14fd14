/*
 * Builds ICMS period-close adjustments from the store's adjustment configurations, each selected
 * by entity, tax, category and a vigência date no later than DataInicio. The DF 5005 other-debit
 * path weighs interstate sales by the 7% share of qualifying interstate entries and subtracts a 7%
 * charge on a proportional slice of the entry base. It records the result as an adjustment and
 * also stores the proportional value as additional information. Simples Nacional and CIAP credits
 * are skipped when no configuration matches, throw when more than one does, and otherwise hand
 * generation to _servicoGeracaoAjusteApuracao. Crédito estímulo emits one adjustment per
 * qualifying document line. Each adjustment built in these methods goes both to
 * _todosOsAjustesApuracaoMovimento and to the store's AjusteDaApuracaoMov list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Comum.Sped;
using GaldeZa.DI.Apuracao.ApuracaoImposto;
using GaldeZa.DI.Automacao;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Comum.Impostos.CalculosFiscais;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Dominio.Indexadores;
using TaxOne.Infra.IoC;
using TaxOne.Infra.Log;
using TaxOne.Repositorio.TaxOneDonet.Repositorio.Impostos.Bases;
using GaldeZa.DI.Comum.ProServico;
using Obberel.DI.B1;
using GaldeZa.DI.Comum.Impostos.LeiUF.DF5005;
using TaxOne.Tipos;
using GaldeZa.Comum.Calculadoras;
using TaxOne.ICMS.Unitario;
using TaxOne.BAPI.Sped;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using TaxOne.ConstantesCalculosFiscais;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private static void GerarAjusteOutrosDebitosDFLei5005V5(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005, decimal vendasTotaisTributadas, decimal valorBaseEntradas)
        {
            // Only the first matching configuration is used, in the collection's own order; unlike
            // the credit methods below, nothing here sorts by DataVigencia.
            var impostoMovimento = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId &&
                                                                          c.ImpostoId == apuracaoStore.ImpostoId &&
                                                                          c.CatImposto == TipoImpostoEnum.ICMSOutroDebitoDFLei5005V5.To<int>() &&
                                                                          c.DataVigencia <= apuracaoStore.DataInicio).FirstOrDefault();

            // Without a configuration for this category, no debit, adjustment or additional
            // information is produced.
            if (impostoMovimento == null)
            {
                return;
            }

            // Holds the establishment's UF. It feeds both the Sefaz code lookup and the
            // adjustment's UF.
            var cfopEstado = apuracaoStore.Estabelecimento.UF;
            decimal pertVTB5 = 0.12M;
            decimal pertEntrada7 = 0.07M;
            // This is interstate sales weighted by the 7% share of qualifying entries. It is zero
            // when there are no such entries and follows the sign of the sales difference
            // otherwise.
            decimal valorProporcionalDeSaidaSobrePertVTB5 = ObterValorProporcionalDeSaidaEmRelacaoEntrasdaDe7PorCento(apuracaoStore, cfopsInclusosLei1005);

            // Debit = value × 0.12 − valorBaseEntradas × (value / vendasTotaisTributadas) × 0.07,
            // rounded to two places with Math.Round's default to-even rounding. Example: value
            // 2000, vendasTotaisTributadas 10000 and valorBaseEntradas 3000 give 240 − 3000 × 0.2
            // × 0.07 = 240 − 42 = 198.00. A non-positive value short-circuits to 0, so the
            // division runs only when the value is positive. vendasTotaisTributadas must then be
            // nonzero, since decimal division by zero throws.
            decimal valorOutrosDebitos =
                valorProporcionalDeSaidaSobrePertVTB5 > 0 ? Math.Round((valorProporcionalDeSaidaSobrePertVTB5 * pertVTB5) - (valorBaseEntradas * (valorProporcionalDeSaidaSobrePertVTB5 / vendasTotaisTributadas) * pertEntrada7), 2) : 0;

            // A negative result, where the entry charge exceeds the 12% part, produces nothing
            // rather than a credit.
            if (valorOutrosDebitos <= 0)
            {
                return;
            }

            var codigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoMovimento.CodAjusteId, cfopEstado);

            AjusteApuracaoMovimento ajusteApuracaoMov = new AjusteApuracaoMovimento();
            // Stores the proportional value on the shared static calculation object before the
            // adjustment copies from it. VTB, BaseEntradas, BCO and VCV are not set in this
            // method; they are read as they currently stand on that object.
            _calculoApuracaoLei5005DF.VIVInt = valorProporcionalDeSaidaSobrePertVTB5;

            ajusteApuracaoMov.Entidade = apuracaoStore.EntidadeId;
            ajusteApuracaoMov.Imposto = apuracaoStore.ImpostoId;
            ajusteApuracaoMov.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            ajusteApuracaoMov.UF = cfopEstado;
            ajusteApuracaoMov.DataDocumento = apuracaoStore.DataFinal;
            ajusteApuracaoMov.Valor = valorOutrosDebitos;
            ajusteApuracaoMov.AjusteApuracao = impostoMovimento.CodAjusteId;
            ajusteApuracaoMov.Complemento = impostoMovimento.Complemento;
            ajusteApuracaoMov.OrigemMovimentoAjuste = true;
            ajusteApuracaoMov.VIVInt = _calculoApuracaoLei5005DF.VIVInt;
            ajusteApuracaoMov.VTB = _calculoApuracaoLei5005DF.VTB;
            ajusteApuracaoMov.BaseEntradas = _calculoApuracaoLei5005DF.BaseEntradas;
            ajusteApuracaoMov.BCO = _calculoApuracaoLei5005DF.BCO;
            ajusteApuracaoMov.VCV = _calculoApuracaoLei5005DF.VCV;
            ajusteApuracaoMov.CodigoAjusteSefaz = codigoAjusteSefaz;
            // The type is always ICMS, whatever the configuration's category.
            ajusteApuracaoMov.TipoImposto = TipoImpostoEnum.ICMS.To<int>();

            // The adjustment is persisted through the shared repository and also appended to the
            // store's list, so readers of AjusteDaApuracaoMov in this store see it.
            _todosOsAjustesApuracaoMovimento.Incluir(ajusteApuracaoMov);
            apuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMov);

            // This record, under fixed code DF000040, carries the proportional value itself, not
            // the computed debit. It is added through Add() once all fields are set.
            ApuracaoPeriodoInfAdicional apuracaoInformacoeAdicionais = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            apuracaoInformacoeAdicionais.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            apuracaoInformacoeAdicionais.CodInfAdicional = "DF000040";
            apuracaoInformacoeAdicionais.Valor = valorProporcionalDeSaidaSobrePertVTB5;
            apuracaoInformacoeAdicionais.DescInfAdicional = "Valor de VTB5";
            apuracaoInformacoeAdicionais.Complemento = "Valor de VTB5";
            apuracaoInformacoeAdicionais.Origem = OrigemStatusEnum.Automatico;
            apuracaoInformacoeAdicionais.Add();
        }

        /// <summary>
        /// Mirrors the 7% variant below but weights by the 12% share: interstate sales difference ×
        /// (12% entry base / combined 12% and 7% entry base).
        /// </summary>
        private static decimal ObterValorProporcionalDeSaidaEmRelacaoEntrasdaDe12PorCento(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            // The denominator is the base of non-cancelled interstate entries at 12% or 7% whose
            // CFOP is in cfopsInclusosLei1005; lines at any other rate are ignored.
            decimal valorEntradas = apuracaoStore.Movimentos.Where(c => c.AliqIcms == 12 || c.AliqIcms == 7)
                                                          .SomenteEntradas()
                                                          .SomenteComCfops(cfopsInclusosLei1005)
                                                          .SomenteInterestaduais()
                                                          .SomenteNaoCancelados()
                                                          .Sum(c => c.BaseIcms);


            decimal valor12PorCento = apuracaoStore.Movimentos.Where(c => c.AliqIcms == 12)
                                                          .SomenteEntradas()
                                                          .SomenteComCfops(cfopsInclusosLei1005)
                                                          .SomenteInterestaduais()
                                                          .SomenteNaoCancelados()
                                                          .Sum(c => c.BaseIcms);

            // Interstate sales from the first helper minus those from the V3 helper. The
            // difference can be zero or negative, and the result then carries that sign.
            var vendasTotaisInterestaduais = ObterValorVendasInterestaduaisParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005) - ObterValorVendasInterestaduaisV3ParaLeiDF5005(apuracaoStore);
            // With no qualifying entries the ratio becomes 0 instead of dividing by zero.
            var pertEntrada12PorCento = valorEntradas != 0 ? (valor12PorCento / valorEntradas) : 0;

            return vendasTotaisInterestaduais * pertEntrada12PorCento;
        }

        /// <summary>
        /// Example: a 12% entry base of 600 and a 7% entry base of 400 give a ratio of 400 / 1000 =
        /// 0.4. With an interstate sales difference of 5000 the result is 2000.
        /// </summary>
        private static decimal ObterValorProporcionalDeSaidaEmRelacaoEntrasdaDe7PorCento(IApuracaoStore apuracaoStore, string[] cfopsInclusosLei1005)
        {
            // Uses the same filters as the numerator below except the rate, so the ratio stays
            // between 0 and 1 for non-negative bases.
            decimal valorEntradas = apuracaoStore.Movimentos.Where(c => c.AliqIcms == 12 || c.AliqIcms == 7)
                                                          .SomenteEntradas()
                                                          .SomenteComCfops(cfopsInclusosLei1005)
                                                          .SomenteInterestaduais()
                                                          .SomenteNaoCancelados().Sum(c => c.BaseIcms);


            decimal valor7PorCento = apuracaoStore.Movimentos.Where(c => c.AliqIcms == 7)
                                                          .SomenteEntradas()
                                                          .SomenteComCfops(cfopsInclusosLei1005)
                                                          .SomenteInterestaduais()
                                                          .SomenteNaoCancelados().Sum(c => c.BaseIcms);


            var pertEntrada7 = valorEntradas != 0 ? (valor7PorCento / valorEntradas) : 0;
            var vendasTotaisInterestaduais = ObterValorVendasInterestaduaisParaLeiDF5005(apuracaoStore, cfopsInclusosLei1005) - ObterValorVendasInterestaduaisV3ParaLeiDF5005(apuracaoStore);


            return vendasTotaisInterestaduais * pertEntrada7;
        }

        /// <summary>
        /// Generates Simples Nacional credit adjustments through _servicoGeracaoAjusteApuracao,
        /// using the single configuration in force and its Sefaz code.
        /// </summary>
        private void GerarAjustesCreditoAquisicaoSimplesNacional(IApuracaoStore apuracaoStore)
        {
            List<MovimentoAjusteVinculado> impostoMovimentos = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId &&
                                                                                                    c.ImpostoId == apuracaoStore.ImpostoId &&
                                                                                                    c.CatImposto == TipoImpostoEnum.Simples.To<int>() &&
                                                                                                    c.DataVigencia <= apuracaoStore.DataInicio).
                                                                                                    OrderBy(c => c.DataVigencia).ToList();



            if (!impostoMovimentos.Any())
            {
                return;
            }

            // Every configuration dated up to DataInicio counts, so an older one and a newer one
            // both in force make this throw; superseded entries are not filtered out.
            if (impostoMovimentos.Count > 1)
            {
                throw new Exception("Existem duas configurações para o simples nacional nas configurações do imposto do TaxOne.");
            }


            // With exactly one configuration, FirstOrDefault here and First below return the same
            // entry.
            var codigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoMovimentos.FirstOrDefault().CodAjusteId, apuracaoStore.Estabelecimento.UF);

            _servicoGeracaoAjusteApuracao.AdicionarAjustesCreditoSimplesNacional(apuracaoStore, impostoMovimentos.First(), codigoAjusteSefaz);
        }

        /// <summary>
        /// Records the VTB value under fixed code DF000041. This method and the next three differ
        /// only in code, value and description text.
        /// </summary>
        private static void GerarInformacaoAdicionalVendasTotaisTributadasLei5005(IApuracaoStore apuracaoStore, decimal vendasTotaisTributadas)
        {
            ApuracaoPeriodoInfAdicional valorInformacao = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            valorInformacao.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            valorInformacao.CodInfAdicional = "DF000041";
            valorInformacao.Valor = vendasTotaisTributadas;
            valorInformacao.DescInfAdicional = "Valor de VTB";
            valorInformacao.Complemento = "Valor de VTB";
            valorInformacao.Origem = OrigemStatusEnum.Automatico;
            valorInformacao.Add();
        }

        /// <summary>
        /// Uses code DF000042 for the VcV value passed in.
        /// </summary>
        private static void GerarInformacaoAdicionalValorContabilVendasLei5005(IApuracaoStore apuracaoStore, decimal valorcontabilvendas)
        {
            ApuracaoPeriodoInfAdicional valorInformacao = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            valorInformacao.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            valorInformacao.CodInfAdicional = "DF000042";
            valorInformacao.Valor = valorcontabilvendas;
            valorInformacao.DescInfAdicional = "Valor de VcV";
            valorInformacao.Complemento = "Valor de VcV";
            valorInformacao.Origem = OrigemStatusEnum.Automatico;
            valorInformacao.Add();
        }

        /// <summary>
        /// Uses code DF000043 for the BCo value passed in.
        /// </summary>
        private static void GerarInformacaoAdicionalValorBaseReduzidaLei5005(IApuracaoStore apuracaoStore, decimal valorBaseReduzida)
        {
            ApuracaoPeriodoInfAdicional valorInformacao = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            valorInformacao.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            valorInformacao.CodInfAdicional = "DF000043";
            valorInformacao.Valor = valorBaseReduzida;
            valorInformacao.DescInfAdicional = "Valor de BCo";
            valorInformacao.Complemento = "Valor de BCo";
            valorInformacao.Origem = OrigemStatusEnum.Automatico;
            valorInformacao.Add();
        }

        /// <summary>
        /// Uses code DF000044 for the entry base value passed in.
        /// </summary>
        private static void GerarInformacaoAdicionalValorBaseEntradasLei5005(IApuracaoStore apuracaoStore, decimal valorBaseEntradas)
        {
            ApuracaoPeriodoInfAdicional valorInformacao = DBTaxOne.CreateObject<ApuracaoPeriodoInfAdicional>();
            valorInformacao.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
            valorInformacao.CodInfAdicional = "DF000044";
            valorInformacao.Valor = valorBaseEntradas;
            valorInformacao.DescInfAdicional = "Valor da BC das Entradas";
            valorInformacao.Complemento = "Valor da BC das Entradas";
            valorInformacao.Origem = OrigemStatusEnum.Automatico;
            valorInformacao.Add();
        }

        /// <summary>
        /// Follows the Simples Nacional pattern for the CIAP credit category.
        /// </summary>
        private void GerarAjustesCreditoCIAP(IApuracaoStore apuracaoStore)
        {
            List<MovimentoAjusteVinculado> impostoMovimentos = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId &&
                                                                                                      c.ImpostoId == apuracaoStore.ImpostoId &&
                                                                                                      c.CatImposto == TipoImpostoEnum.CreditoCIAP.To<int>() &&
                                                                                                      c.DataVigencia <= apuracaoStore.DataInicio).
                                                                                                      OrderBy(c => c.DataVigencia).ToList();

            if (!impostoMovimentos.Any())
            {
                return;
            }

            // As above, more than one configuration in force, of any vigência, throws instead of
            // picking one.
            if (impostoMovimentos.Count() > 1)
            {
                throw new Exception("Existem duas configurações para o crédito CIAP nas configurações de imposto do TaxOne.");
            }

            var codigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoMovimentos.FirstOrDefault().CodAjusteId, apuracaoStore.Estabelecimento.UF);
            _servicoGeracaoAjusteApuracao.AdicionarAjustesCreditoCIAP(apuracaoStore, impostoMovimentos.First(), codigoAjusteSefaz);
        }

        /// <summary>
        /// Creates one credit adjustment per qualifying document line for each crédito estímulo
        /// configuration, then persists them all in one batch. entidadeid filters the
        /// configurations and fills each adjustment's Entidade. The CFOP exclusion list and its
        /// removal use _ApuracaoStore.EntidadeId instead.
        /// </summary>
        private static void GerarAjusteCreditoEstimulo(IApuracaoStore _ApuracaoStore, int entidadeid, int indicadorApuracao)
        {
            string ufEstabelecimento = _ApuracaoStore.Estabelecimento.UF;

            // Configurations must also match indicadorApuracao. The query is deferred and
            // enumerated once, by the loop.
            var impostoMovimentos = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeid &&
                c.ImpostoId == _ApuracaoStore.ImpostoId &&
                (c.IndicadorApuracaoICMSid == indicadorApuracao) &&
                c.CatImposto == TipoImpostoEnum.ICMSCreditoEstimulo.To<int>() &&
                c.DataVigencia <= _ApuracaoStore.DataInicio).
                OrderBy(c => c.DataVigencia);

            List<AjusteApuracaoMovimento> ajustesApuracaoMovimento = new List<AjusteApuracaoMovimento>();
            foreach (var movEstimulo in impostoMovimentos)
            {
                // The exclusion list depends only on the entity, so each configuration reloads the
                // same set.
                var cfopsCreditoEstimulo = DBTaxOne.GetAll<CreditoEstimuloCfops>().Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId).ToList();

                // The inner join on Utilizacao = UsageId drops movements that have no usage entry.
                // A row must also have Atribuido set, match the configuration's IndOperacao and
                // IndicadorApuracaoICMSid, and have positive ValorIcms. Two usage rows with the
                // same UsageId yield the same movement twice.
                var listaMovimentosComCreditoEstimulo = _ApuracaoStore.Movimentos.Join(_ApuracaoStore.UtilizacaoCreditoEstimulo, m => m.Utilizacao, u => u.UsageId, (m, u) => new { m, u }).Where(a => a.u.Atribuido && a.m.IndicadorOperacao.To<int>() == movEstimulo.IndOperacao && a.m.IndicadorApuracaoICMS == movEstimulo.IndicadorApuracaoICMSid && a.m.ValorIcms > 0).
                                            Select(a => new { a.m.DocLanc, a.m.ObjType, a.m.IndicadorOperacao, a.m.Entidade, a.m.DocEntry, a.m.Model, a.m.SeriesStr, a.m.SubStr, a.m.Serial, a.m.ChaveNfe, a.m.Cfop, a.m.Item, a.m.BaseIcms, a.m.ValorIcms, a.m.IndicadorApuracaoICMS, a.m.AliqIcms }).ToList();

                //Se o cfop do movimento estiver na lista do SAP, o movimento será desconsiderado.
                if (cfopsCreditoEstimulo.Any())
                {
                    // Removes only rows of the store's own entity whose CFOP is in the list; an
                    // empty list skips this step.
                    listaMovimentosComCreditoEstimulo.RemoveAll(m => m.Entidade == _ApuracaoStore.EntidadeId && cfopsCreditoEstimulo.Any(c => c.Cfop == m.Cfop));
                }

                // When two configurations share IndOperacao and IndicadorApuracaoICMSid, each
                // qualifying line gets one adjustment per configuration.
                foreach (var m in listaMovimentosComCreditoEstimulo)
                {
                    AjusteApuracaoMovimento ajusteApuracaoMov = new AjusteApuracaoMovimento();

                    ajusteApuracaoMov.Entidade = entidadeid;
                    ajusteApuracaoMov.Imposto = _ApuracaoStore.ImpostoId;
                    ajusteApuracaoMov.PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId;
                    ajusteApuracaoMov.UF = ufEstabelecimento;
                    // The date comes from the line's DocLanc, whereas the DF 5005 debit uses the
                    // period's DataFinal.
                    ajusteApuracaoMov.DataDocumento = m.DocLanc;
                    ajusteApuracaoMov.ObjType = m.ObjType;
                    ajusteApuracaoMov.DocEntry = m.DocEntry;
                    ajusteApuracaoMov.Serie = m.SeriesStr;
                    ajusteApuracaoMov.ModeloFiscal = m.Model;
                    ajusteApuracaoMov.SubSerie = m.SubStr;
                    ajusteApuracaoMov.NumeroDocumento = m.Serial.To<string>();
                    ajusteApuracaoMov.ChaveAcesso = m.ChaveNfe;
                    ajusteApuracaoMov.Item = m.Item;
                    ajusteApuracaoMov.BaseImposto = m.BaseIcms;
                    ajusteApuracaoMov.AliqImposto = m.AliqIcms;
                    // The credited value is the line's full ICMS amount.
                    ajusteApuracaoMov.Valor = m.ValorIcms;
                    ajusteApuracaoMov.AjusteApuracao = movEstimulo.CodAjusteId;
                    ajusteApuracaoMov.Complemento = movEstimulo.Complemento;
                    ajusteApuracaoMov.IndApuracaoICMSid = movEstimulo.IndicadorApuracaoICMSid;
                    ajusteApuracaoMov.IndicadorOperacao = movEstimulo.IndOperacao;
                    ajusteApuracaoMov.OrigemMovimentoAjuste = true;
                    // The Sefaz code is looked up for every line, although it depends only on the
                    // configuration and the UF.
                    ajusteApuracaoMov.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movEstimulo.CodAjusteId, ufEstabelecimento);
                    ajusteApuracaoMov.TipoImposto = 8;

                    ajustesApuracaoMovimento.Add(ajusteApuracaoMov);
                    // The adjustment joins the store's list at once, but is persisted only after
                    // every configuration has been processed.
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(ajusteApuracaoMov);
                }
            }

            // A single batch insert of everything collected. With no configurations or no
            // qualifying lines, it receives an empty array.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesApuracaoMovimento.ToArray());
        }
    }
}
