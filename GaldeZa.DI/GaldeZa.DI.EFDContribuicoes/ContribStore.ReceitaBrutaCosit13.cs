/*
 * Works out the parts of gross revenue and the ICMS-exclusion adjustments held on the partial
 * ContribStore. Export and cumulative revenue are summed either from fiscal movements, filtered by
 * the CFOPs set in the proportional apportionment settings, or from journal lines of the accounts
 * configured for each apportionment type. F100 revenue is added on top, and
 * DefinirReceitaBrutaTotal then adds the four accumulated totals. The revenue properties grow with
 * += and are never reset here, so the total is only right after the other Definir/Adicionar
 * methods have run. ObterApuracaoIcms must fill ResumoApuracaoIcms before the per-establishment
 * M215 and M615 records are built.
 */
using GaldeZa.DI.Impostos;
namespace GaldeZa.DI.EFDContribuicoes
{
    using Obberel.DI.B1.Consts;
    using Obberel.DI.B1.Filiais;
    using Obberel.DI.B1.Itens;
    using Obberel.Framework.Framework.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Apuracao;
    using GaldeZa.DI.Correcao;
    using GaldeZa.DI.Empresa;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.PisCofins.Settings;
    using GaldeZa.DI.PisCofins.Settings.Gerais;
    using GaldeZa.DI.PisCofins.Settings.Imports;
    using GaldeZa.DI.PisCofins.Settings.RateioProporcional;
    using GaldeZa.DI.ProcessosReferenciado;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Interfaces;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.DI.Vendas;
    using GaldeZa.Dominio.Sbo.LancamentosContabeis;
    using GaldeZa.Dominio.Settings;
    using GaldeZa.Dominio.Struct.AllDocResumoIcms;
    using TaxOne.Infra.Repositorio.TaxPlus.Sped;
    using TaxOne.Tipos;

    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// Adds two movement sums to the export revenue, both limited to the configured CFOPs:
        /// movements marked as exports, and movements whose CFOP is in the constant export list.
        /// Each line counts as merchandise + freight + insurance + other expenses − discount − line
        /// discount, e.g. 1000 + 50 + 10 + 5 − 20 − 15 = 1030.
        /// </summary>
        private void DefinirReceitaNaoAcumulativaExportacaoCfop(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var cfops = _configuracaoRateioProporcionalServico
                .ObterCFOPS(configuracaoRateioProporcional.ConfiguracoesRateioProporcionalCFOP);

            ReceitaBrutaNaoAcumulativaExportacao += Movimentos
                .SomenteExportacao()
                .Where(c => cfops.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            // This pass runs on all movements, not only those marked as exports, so it only picks
            // up CFOPs that are both in the constant list and configured.
            ReceitaBrutaNaoAcumulativaExportacao += Movimentos
                .SomenteComCfops(Sped.Consts.CfopsParaConsiderarComoReceitaExportacao)
                .Where(c => cfops.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);
        }

        /// <summary>
        /// Takes the export revenue from accounting instead of from movements. It queries journal
        /// lines for the export-type accounts, within the period and the establishments' branch
        /// ids, and nets credits against debits.
        /// </summary>
        private void DefinirReceitaNaoAcumulativaExportacaoLcm(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            var configuracoesContasContabeis = configuracaoRateioProporcional.ConfiguracoesRateioProporcionalContaContabil
                .Where(c => c.TipoRateio == (int)TipoRateioEnum.Exportacao).ToList();

            var codigosDasContas = _configuracaoRateioProporcionalServico.ObterListaContasContabeis(configuracoesContasContabeis);
            var filiaisAnalitico = ObterCodigosFiliais();

            var parametrosBuscaLcm = new ParametrosBuscaLCM
            {
                CompanyDb = _entidade.CompanyDb,
                DataInicial = DataInicio,
                DataFinal = DataFinal,
                ContasContabeis = codigosDasContas.ToArray(),
                BPLIds = filiaisAnalitico
            };

            var receitaBrutaNaoAcumulativaExportacao = _lancamentosContabeisReceitaBruta
                .ObterSomatorioLinhasLCMPorRateio(parametrosBuscaLcm).Sum(c => c.Credit - c.Debit);

            // Only a positive net is added. For example, credits of 5000 and debits of 1200 add
            // 3800, while a net of −200 leaves the total unchanged.
            ReceitaBrutaNaoAcumulativaExportacao = receitaBrutaNaoAcumulativaExportacao > 0
                ? ReceitaBrutaNaoAcumulativaExportacao + receitaBrutaNaoAcumulativaExportacao
                : ReceitaBrutaNaoAcumulativaExportacao + 0;
        }

        /// <summary>
        /// Cumulative revenue does not apply to a purely non-cumulative regime, so nothing is added
        /// in that case.
        /// </summary>
        private void DefinirReceitaReceitaBrutaCumulativaCfop(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            if (PisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.NaoCumulativo)
            {
                return;
            }

            var cfops = _configuracaoRateioProporcionalServico
                .ObterCFOPS(configuracaoRateioProporcional.ConfiguracoesRateioProporcionalCFOP).ToArray();
            
            // Keeps only non-export movements with a configured CFOP that carry both the
            // cumulative PIS rate and the cumulative COFINS rate. A line with just one of the two
            // rates is left out.
            ReceitaBrutaCumulativa += Movimentos
                .SomenteNaoExportacao()
                .SomenteComCfops(cfops)
                .SomenteComAliquotaPIS(Sped.Consts.AliqPISAcumulativa)
                .SomenteComAliquotaCOFINS(Sped.Consts.ALiqCOFINSAcumulativa)
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);
        }

        /// <summary>
        /// Journal-line counterpart of the cumulative CFOP sum, using the accounts configured with
        /// the cumulative apportionment type. It has the same early exit for the non-cumulative
        /// regime and adds only a positive credit-minus-debit net.
        /// </summary>
        private void DefinirReceitaReceitaBrutaCumulativaLcm(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
        {
            if (PisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.NaoCumulativo)
            {
                return;
            }

            var configuracoesContasContabeis = configuracaoRateioProporcional
                .ConfiguracoesRateioProporcionalContaContabil
                .Where(c => c.TipoRateio == (int)TipoRateioEnum.Cumulativa)
                .ToList();

            var codigosDasContas = _configuracaoRateioProporcionalServico
                .ObterListaContasContabeis(configuracoesContasContabeis);

            var filiaisAnalitico = ObterCodigosFiliais();

            var parametrosBuscaLcm = new ParametrosBuscaLCM
            {
                CompanyDb = _entidade.CompanyDb,
                DataInicial = DataInicio,
                DataFinal = DataFinal,
                ContasContabeis = codigosDasContas.ToArray(),
                BPLIds = filiaisAnalitico
            };

            var receitaBrutaCumulativa = _lancamentosContabeisReceitaBruta
                .ObterSomatorioLinhasLCMPorRateio(parametrosBuscaLcm).Sum(c => c.Credit - c.Debit);

            ReceitaBrutaCumulativa = receitaBrutaCumulativa > 0
                ? ReceitaBrutaCumulativa + receitaBrutaCumulativa
                : ReceitaBrutaCumulativa + 0;
        }

        private void CarregarConfiguracoesNaturezaTipoCredito()
        {
            // Reads every configuration and filters by entity in memory. Each kept item then fills
            // its own lines through PreencherLinhas.
            ConfiguracoesNaturezaTipoCredito = DBTaxOne.GetAll<PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig>()
                                                       .Where(c => c.EntidadeId == Entidade.ID)
                                                       .ToList();
            ConfiguracoesNaturezaTipoCredito.ForEach(c =>
            {
                c.PreencherLinhas();
            });
        }

        /// <summary>
        /// Loads the fuel product code table for the entity's company database into
        /// CodigoProdutoTabelaAnps.
        /// </summary>
        private void LoadCodTabelaAnp()
        {
            var codigoProdutoTabelaAns = new BrazilFuelIndexer(Entidade.CompanyDb);
            var query = new Obberel.DI.TableQuery(codigoProdutoTabelaAns);

            CodigoProdutoTabelaAnps = codigoProdutoTabelaAns.FillCollection<BrazilFuelIndexer>(query).ToList();
        }

        /// <summary>
        /// Returns each non-zero branch id once; branch ids [0, 3, 3, 5] give [3, 5].
        /// Establishments with id 0 are left out of the journal line search.
        /// </summary>
        private int[] ObterCodigosFiliais()
        {
            return Estabelecimentos
                .Where(c => c.BusinessPlaceId != 0)
                .GroupBy(x => x.BusinessPlaceId)
                .Select(x => x.Key)
                .ToArray();
        }

        /// <summary>
        /// Only F100 records flagged ConsiderarReceitaBruta count. They go to taxed or non-taxed
        /// domestic revenue depending on which constant list holds their PIS CST, and a CST found
        /// in neither list adds nothing.
        /// </summary>
        private void AdicionarReceitaRegistroF100()
        {
            ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +=
                F100Records
                    .Where(c => Sped.Consts.CSTSTributado.Contains(c.CstPis) && c.ConsiderarReceitaBruta)
                    .Sum(c => c.ValorItem);

            ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +=
                F100Records
                    .Where(c => Sped.Consts.CSTSNaoTributado.Contains(c.CstPis) && c.ConsiderarReceitaBruta)
                    .Sum(c => c.ValorItem);
        }

        private void DefinirReceitaBrutaTotal()
        {
            // Plain sum of the four accumulators. For example, 700 + 100 + 150 + 50 gives 1000.
            ReceitaBrutaTotal = ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                ReceitaBrutaNaoAcumulativaExportacao +
                                ReceitaBrutaCumulativa;
        }

        /// <summary>
        /// If no ICMS summaries are found for the period, the method returns early and
        /// ResumoApuracaoIcmsDetalhe keeps whatever value it held before.
        /// </summary>
        private void ObterApuracaoIcms()
        {
            ResumoApuracaoIcms = GetResumoByTaxList((int)TipoImpostoEnum.ICMS);
            if (ResumoApuracaoIcms.Count == 0)
            {
                return;
            }

            // Details are loaded only for the highest PeriodoApuracao among the summaries. A null
            // result from the query becomes an empty list.
            var periodoApuracao = ResumoApuracaoIcms.Max(c => c.PeriodoApuracao);
            ResumoApuracaoIcmsDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(
                                                    ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, periodoApuracao))
                                       ?? new List<ApuracaoPeriodoDetalhe>();
        }

        private List<ApuracaoPeriodoResumo> GetResumoByTaxList(int tipoImposto)
        {
            // Picks the establishment whose Codigo equals EntidadeId. If none matches, null is
            // passed to the repository.
            var estabelecimentoSelecionado = Estabelecimentos.FirstOrDefault(x => x.Codigo == EntidadeId);

            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimentoSelecionado, tipoImposto, DataInicio, DataFinal);
        }

        private void ObterProcessoCosit13()
        {
            // Builds a referenced process from the PIS/COFINS settings, with the judicial action
            // type fixed to MandadoSeguranca. Each call appends another entry to
            // ProcessoReferenciados.
            var cosit13 = new ProcessoReferenciado
            {
                NumeroProcesso = PisCofinsSetting.NumeroProcesso,
                SecaoJudiciaria = PisCofinsSetting.SecaoJudiciaria,
                Vara = PisCofinsSetting.Vara,
                AcaojudicialId = (int)TipoAcaoJudicial.MandadoSeguranca,
                Descricao = PisCofinsSetting.DescricaoResumidaJuridica,
                DataProcesso = PisCofinsSetting.DataDaSentenca
            };

            ProcessoReferenciados.Add(cosit13);
        }

        /// <summary>
        /// Builds one M215 per establishment and skips those whose adjustment comes out as zero.
        /// </summary>
        private void ObterRegistrosM215Cosit()
        {
            foreach (var estabelecimento in Estabelecimentos)
            {
                var pisCofinsM215 = ObterRegistrosM215Cosit(estabelecimento);

                if (pisCofinsM215.ValorAjuste == 0) continue;

                M215Records.Add(pisCofinsM215);
            }
        }

        private PisCofinsM215 ObterRegistrosM215Cosit(Estabelecimento estabelecimento)
        {
            // The adjustment is the sum of ValorImpostoRecolher over this establishment's ICMS
            // summaries; summaries of 300 and 450 give 750. The CNPJ is stored with its symbols
            // stripped.
            var resumos = ResumoApuracaoIcms.Where(c => c.Entidade == estabelecimento.Codigo).ToList();

            var m215 = DBTaxOne.CreateObject<PisCofinsM215>();
            m215.IndTipoAjusteId = (int)IndTipoAjusteEnum.Outros;
            m215.ValorAjuste = resumos.Sum(c => c.ValorImpostoRecolher);
            m215.CodAjuste = 21;
            m215.NumProcesso = PisCofinsSetting.NumeroProcesso;
            m215.DescricaoAjuste = "Exclusão do ICMS da Base de Cálculo da Contribuição";
            m215.DataReferencia = DataFinal;
            m215.CodigoDaContaAnalitica = PisCofinsSetting.ContaAnalitica;
            m215.CnpjDoEstabelecimento = estabelecimento.Cnpj.NoSimbols();
            m215.InformacaoComplementar = $"Processo nº {PisCofinsSetting.NumeroProcesso}";

            return m215;
        }

        /// <summary>
        /// Builds one M615 per establishment and skips those whose adjustment comes out as zero,
        /// like the M215 loop.
        /// </summary>
        private void ObterRegistrosM615Cosit()
        {
            foreach (var estabelecimento in Estabelecimentos)
            {
                var pisCofinsM615 = ObterRegistrosM615Cosit(estabelecimento);

                if (pisCofinsM615.ValorAjuste == 0) continue;

                M615Records.Add(pisCofinsM615);
            }
        }

        /// <summary>
        /// Same amount and fields as the M215 version, except that the process number and the
        /// complementary information are left empty.
        /// </summary>
        private PisCofinsM615 ObterRegistrosM615Cosit(Estabelecimento estabelecimento)
        {
            var resumos = ResumoApuracaoIcms.Where(c => c.Entidade == estabelecimento.Codigo).ToList();

            var m615 = DBTaxOne.CreateObject<PisCofinsM615>();
            m615.IndTipoAjusteId = (int)IndTipoAjusteEnum.Outros;
            m615.ValorAjuste = resumos.Sum(c => c.ValorImpostoRecolher);
            m615.CodAjuste = 21;
            m615.NumProcesso = string.Empty;
            m615.DescricaoAjuste = "Exclusão do ICMS da Base de Cálculo da Contribuição";
            m615.DataReferencia = DataFinal;
            m615.CodigoDaContaAnalitica = PisCofinsSetting.ContaAnalitica;
            m615.CnpjDoEstabelecimento = estabelecimento.Cnpj.NoSimbols();
            m615.InformacaoComplementar = string.Empty;

            return m615;
        }

        /// <summary>
        /// Both flags are set together by AtualizarIndicadorEscrituracaoC010EhConsolidado, and
        /// after that call exactly one of them is true.
        /// </summary>
        public bool IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490 { get; private set; }
        public bool IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400 { get; private set; }

        private void AtualizarIndicadorEscrituracaoC010EhConsolidado()
        {
            // When the generation indicator is YY, the apuracao indicator decides instead. Any
            // value other than C180_C190_C490 counts as individualized.
            var indic = IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.YY ? IndicadorApuracaoRegistroC100 : IndicadorGeracaoRegistroC100;

            IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490 = indic == IndicadorGeracaoRegistroC100Enum.C180_C190_C490;
            IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400 = indic != IndicadorGeracaoRegistroC100Enum.C180_C190_C490;
        }
    }
}
