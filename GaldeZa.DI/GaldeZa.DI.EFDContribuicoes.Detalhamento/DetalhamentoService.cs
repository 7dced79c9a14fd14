/*
 * Builds and stores per-setting PIS/COFINS gross-revenue records and per-establishment credit
 * breakdowns, keyed by the setting's Id in both repositories. The credit path takes a DTO and
 * walks its establishments. For each one it applies every proportional allocation configuration of
 * the entity, by CFOP (type 2) or by ledger accounts (type 1), and sums four revenue buckets. It
 * then derives percentages and runs credit apportionment on the ContribStore entries that belong
 * to that establishment. All records are inserted in one call. Neither Definir method deletes
 * earlier rows; the Remover methods delete by the same setting Id.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.RateioProporcional;
using GaldeZa.DI.PisCofins.Settings.RateioProporcional.Calculo;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.EFDContribuicoes.Detalhamento;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Ecf.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.BrineNia.Sped.Services.Contrib.Relatorios;

namespace GaldeZa.DI.EFDContribuicoes.Detalhamento
{
    public class DetalhamentoService
    {
        /// <summary>
        /// Supplies the Id that scopes every read, insert and delete, the date range for ledger
        /// queries, and the incidence regime that can zero out cumulative revenue.
        /// </summary>
        private readonly PisCofinsSetting _pisCofinsSetting;
        private readonly IReceitaBrutaRepository _receitaBrutaRepository;
        private readonly ICreditoPorEntidadeRepository _creditoPorEntidadeRepository;

        public DetalhamentoService(PisCofinsSetting pisCofinsSetting, IReceitaBrutaRepository receitaBrutaRepository, ICreditoPorEntidadeRepository creditoPorEntidadeRepository)
        {
            _pisCofinsSetting = pisCofinsSetting;
            // A null repository is replaced by the instance from this.Resolve, so callers may pass
            // null for either repository.
            _receitaBrutaRepository = receitaBrutaRepository ?? this.Resolve<IReceitaBrutaRepository>();
            _creditoPorEntidadeRepository = creditoPorEntidadeRepository ?? this.Resolve<ICreditoPorEntidadeRepository>();
        }

        public List<ReceitaBrutaDetalhamento> ObterReceitasBrutas()
        {
            // Returns only the rows stored under the current setting's Id.
            return _receitaBrutaRepository.ObterReceitasPor(_pisCofinsSetting.Id);
        }

        public List<CreditoPorEntidadeDetalhamento> ObterCreditosPorEntidade()
        {
            return _creditoPorEntidadeRepository.ObterCreditosPor(_pisCofinsSetting.Id);
        }

        /// <summary>
        /// A null DTO is ignored silently. Otherwise the caller's DTO is modified in place: its
        /// PisCofinsID is overwritten with the setting Id before mapping, then one record is
        /// inserted.
        /// </summary>
        public void DefinirReceitaBruta(ReceitaBrutaDTO receitaBrutaDTO)
        {
            if (receitaBrutaDTO == null)
            {
                return;
            }

            receitaBrutaDTO.PisCofinsID = _pisCofinsSetting.Id;

            ReceitaBrutaDetalhamento receitaBruta = ReceitaBrutaMapper.ToEntity(receitaBrutaDTO);
            _receitaBrutaRepository.IncluirReceitas(new[] { receitaBruta });
        }

        public void RemoverReceitas()
        {
            _receitaBrutaRepository.RemoverReceitasPor(_pisCofinsSetting.Id);
        }

        /// <summary>
        /// A null DTO is ignored. Otherwise one credit record is produced per establishment, and
        /// all of them are inserted together at the end.
        /// </summary>
        public void DefinirCreditosPorEntidade(CreditoPorEntidadeDTO dto)
        {
            if (dto == null)
            {
                return;
            }

            // Estabelecimentos defaults to an empty list, in which case an empty array is still
            // passed to IncluirCreditos.
            List<CreditoPorEntidadeDetalhamento> creditosPorEntidade = new List<CreditoPorEntidadeDetalhamento>(dto.Estabelecimentos.Count);

            foreach (Estabelecimento estabelecimento in dto.Estabelecimentos)
            {
                var detalhamentoCredito = new CreditoPorEntidadeDetalhamento
                {
                    PisCofinsID = _pisCofinsSetting.Id,
                    Entidade = estabelecimento.Codigo
                };

                // The configurations depend only on dto.EntidadeId, so each establishment gets the
                // same set, fetched and reloaded again. The establishment filter is applied inside
                // the Calcular methods.
                var configRateios = dto.ConfiguracaoRateioProporcionalServico.ObterConfiguracoesRateioPor(dto.EntidadeId);
                foreach (var configRateio in configRateios)
                {
                    // These loads run before the Calcular methods, which read the configuration's
                    // CFOP and account lists.
                    configRateio.CarregarConfiguracaoCFOP();
                    configRateio.CarregarConfiguracaoContaContabil();

                    // Cada estabelecimento pode ter a sua própria configuração seja por CFOP ou LCM

                    if (configRateio.TipoConfiguracao == 2)
                    {
                        // Totals accumulate with += across configurations, so a movement matched
                        // by two CFOP configurations adds to a bucket twice. TipoConfiguracao
                        // values other than 1 and 2 contribute nothing.
                        detalhamentoCredito.TotalReceitaNaoAcumulativaTributada += CalcularReceitaNaoCumulativaTributadaCfop(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaNaoAcumulativaNaoTributada += CalcularReceitaNaoCumulativaNaoTributadaCfop(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaNaoAcumulativaExportacao += CalcularReceitaNaoCumulativaExportacaoCfop(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaCumulativa += CalcularReceitaCumulativaCfop(configRateio, dto, estabelecimento);
                    }
                    else if (configRateio.TipoConfiguracao == 1)
                    {
                        // Ledger-based buckets, each computed from its own set of accounts chosen
                        // by TipoRateio.
                        detalhamentoCredito.TotalReceitaNaoAcumulativaTributada += CalcularReceitaNaoCumulativaTributadaLcm(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaNaoAcumulativaNaoTributada += CalcularReceitaNaoCumulativaNaoTributadaLcm(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaNaoAcumulativaExportacao += CalcularReceitaNaoCumulativaExportacaoLcm(configRateio, dto, estabelecimento);
                        detalhamentoCredito.TotalReceitaCumulativa += CalcularReceitaCumulativaLcm(configRateio, dto, estabelecimento);
                    }
                }

                detalhamentoCredito.Total = detalhamentoCredito.TotalReceitaNaoAcumulativaTributada + detalhamentoCredito.TotalReceitaNaoAcumulativaNaoTributada + detalhamentoCredito.TotalReceitaNaoAcumulativaExportacao + detalhamentoCredito.TotalReceitaCumulativa;

                // The non-cumulative share is the three non-cumulative buckets together, excluding
                // TotalReceitaCumulativa.
                decimal totalReceitaNaoAcumulativa = detalhamentoCredito.TotalReceitaNaoAcumulativaTributada + detalhamentoCredito.TotalReceitaNaoAcumulativaNaoTributada + detalhamentoCredito.TotalReceitaNaoAcumulativaExportacao;

                // The guard prevents division by zero, and it also yields zero percentages when
                // the total is negative. Example: 600 taxed, 200 untaxed, 0 export and 200
                // cumulative give Total 1000, PercNaoCumulativa 80.00 and PercCumulativa 20.00.
                // Each percentage is rounded to two places on its own with Math.Round's default
                // to-even rule.
                if (detalhamentoCredito.Total > decimal.Zero)
                {
                    detalhamentoCredito.PercNaoCumulativa = Math.Round((totalReceitaNaoAcumulativa / detalhamentoCredito.Total) * 100, 2);
                    detalhamentoCredito.PercCumulativa = Math.Round((detalhamentoCredito.TotalReceitaCumulativa / detalhamentoCredito.Total) * 100, 2);
                }
                else
                {
                    detalhamentoCredito.PercNaoCumulativa = decimal.Zero;
                    detalhamentoCredito.PercCumulativa = decimal.Zero;
                }

                // A fresh apportionment object is created per establishment over the shared
                // ContribStore, so results from one establishment do not carry into the next.
                var apuracaoImpostoPisCofinsPorEntidade = new ApuracaoDeCreditosPisCofinsPorEntidade(dto.ContribStore);
                // This must run before the two credit reads below, which return what ApurarImposto
                // computed.
                ApurarOsImpostos(dto.ContribStore, apuracaoImpostoPisCofinsPorEntidade, estabelecimento.Codigo);

                detalhamentoCredito.CredNaoCumulativoPis = DefinirCreditoNaoCumulativoPis(apuracaoImpostoPisCofinsPorEntidade);
                detalhamentoCredito.CredNaoCumulativoCofins = DefinirCreditoNaoCumulativoCofins(apuracaoImpostoPisCofinsPorEntidade);

                creditosPorEntidade.Add(detalhamentoCredito);
            }

            _creditoPorEntidadeRepository.IncluirCreditos(creditosPorEntidade.ToArray());
        }

        /// <summary>
        /// Selects ContribStore entries whose key, split on '-', has a second segment that parses
        /// as an int equal to the establishment code. Apportionment then runs on that subset only.
        /// </summary>
        private void ApurarOsImpostos(IContribStore contribStore, ApuracaoDeCreditosPisCofinsPorEntidade apuracaoImpostoPisCofinsPorEntidade, int entidade)
        {
            var apuracao = new System.Collections.Concurrent.ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
            foreach (var item in contribStore.BaseApuracaoEntradasPorEntidade)
            {
                var split = item.Key.Split('-');
                int entidadePorDocumento;
                // Keys with no '-' or a non-numeric second segment are skipped. Segments after the
                // second are ignored, so "a-12-b" matches establishment 12.
                if (split.Length > 1 && int.TryParse(split[1], out entidadePorDocumento))
                {
                    if (entidadePorDocumento == entidade)
                    {
                        // TryAdd keeps the first value if a key repeats.
                        apuracao.TryAdd(item.Key, item.Value);
                    }
                }
            }
            apuracaoImpostoPisCofinsPorEntidade.ApurarImposto(apuracao);
        }

        private decimal DefinirCreditoNaoCumulativoPis(ApuracaoDeCreditosPisCofinsPorEntidade apuracaoImpostoPisCofinsPorEntidade)
        {
            return apuracaoImpostoPisCofinsPorEntidade.ObterCreditosApuradosPis();
        }

        private decimal DefinirCreditoNaoCumulativoCofins(ApuracaoDeCreditosPisCofinsPorEntidade apuracaoImpostoPisCofinsPorEntidade)
        {
            return apuracaoImpostoPisCofinsPorEntidade.ObterCreditosApuradosCofins();
        }

        public void RemoverCreditosPorEntidade()
        {
            _creditoPorEntidadeRepository.RemoverCreditosPor(_pisCofinsSetting.Id);
        }

        /// <summary>
        /// Taxed non-cumulative revenue for the configured CFOPs. Movements are excluded when they
        /// are exports, carry the cumulative PIS or COFINS rate, use an export-treated CFOP or are
        /// in the cumulative CFOP list. Only CstPis is checked against the taxed CST set. Each row
        /// contributes goods + freight + insurance + other charges − discount − line discount, e.g.
        /// 1000+50+10+5−20−15 = 1030. Sum over no rows yields zero.
        /// </summary>
        private decimal CalcularReceitaNaoCumulativaTributadaCfop(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            var cfops = ObterCfops(config);

            var queryMovimentos = dto.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteNaoExportacao()
                .SomenteSemAliquotaPIS(Consts.AliqPISAcumulativa)
                .SomenteSemAliquotaCOFINS(Consts.ALiqCOFINSAcumulativa)
                .SomenteSemCfops(Consts.CfopsParaConsiderarComoReceitaExportacao)
                .Where(c => cfops.Contains(c.CFOP)
                            && Consts.CSTSTributado.Contains(c.CstPis)
                            && !Consts.CFOPCumulativo.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            return queryMovimentos;
        }

        private decimal CalcularReceitaNaoCumulativaTributadaLcm(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            // Accounts with TipoRateio 1 hold taxed revenue. A zero or negative ledger net is
            // reported as zero.
            var contas = ObterContasContabeis(config.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == 1).ToList());
            var somatorio = CalcularSomatorioLcm(dto, estabelecimento, contas);

            if (somatorio <= decimal.Zero) { return decimal.Zero; }

            return somatorio;
        }

        /// <summary>
        /// Untaxed non-cumulative revenue uses the same value formula as the taxed case. Here rows
        /// must pass the untaxed PIS/COFINS filter and have CstPis in the untaxed CST set.
        /// </summary>
        private decimal CalcularReceitaNaoCumulativaNaoTributadaCfop(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            var cfops = ObterCfops(config);

            var queryMovimentos = dto.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteNaoTributadoPISCOFINS()
                .SomenteNaoExportacao()
                .SomenteSemCfops(Consts.CfopsParaConsiderarComoReceitaExportacao)
                .Where(c => cfops.Contains(c.CFOP)
                            && Consts.CSTSNaoTributado.Contains(c.CstPis)
                            && !Consts.CFOPCumulativo.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            return queryMovimentos;
        }

        private decimal CalcularReceitaNaoCumulativaNaoTributadaLcm(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            // TipoRateio 2 selects the untaxed-revenue accounts. A non-positive net becomes zero.
            var contas = ObterContasContabeis(config.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == 2).ToList());
            var somatorio = CalcularSomatorioLcm(dto, estabelecimento, contas);

            if (somatorio <= decimal.Zero) { return decimal.Zero; }

            return somatorio;
        }

        /// <summary>
        /// Export revenue adds two sums over the configured CFOPs. One covers movements flagged as
        /// exports; the other covers movements whose CFOP is in the export-treated list regardless
        /// of the export flag.
        /// </summary>
        private decimal CalcularReceitaNaoCumulativaExportacaoCfop(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            var cfops = ObterCfops(config);

            var queryMovimentosSemCfop = dto.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteExportacao()
                .Where(c => cfops.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            var queryMovimentosComCfop = dto.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteComCfops(Consts.CfopsParaConsiderarComoReceitaExportacao)
                .Where(c => cfops.Contains(c.CFOP))
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            return queryMovimentosSemCfop + queryMovimentosComCfop;
        }

        private decimal CalcularReceitaNaoCumulativaExportacaoLcm(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            // TipoRateio 3 selects the export-revenue accounts. A non-positive net becomes zero.
            var contas = ObterContasContabeis(config.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == 3).ToList());
            var somatorio = CalcularSomatorioLcm(dto, estabelecimento, contas);

            if (somatorio <= decimal.Zero) { return decimal.Zero; }

            return somatorio;
        }

        /// <summary>
        /// Returns zero for a purely non-cumulative setting. Otherwise it sums non-export movements
        /// in the configured CFOPs that carry both the cumulative PIS rate and the cumulative
        /// COFINS rate.
        /// </summary>
        private decimal CalcularReceitaCumulativaCfop(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            if (_pisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.NaoCumulativo) { return decimal.Zero; }

            var cfops = ObterCfops(config);

            var queryMovimentos = dto.Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteNaoExportacao()
                .SomenteComCfops(cfops.ToArray())
                .SomenteComAliquotaPIS(Consts.AliqPISAcumulativa)
                .SomenteComAliquotaCOFINS(Consts.ALiqCOFINSAcumulativa)
                .Sum(c => c.ValorMercadoria + c.ValorFrete + c.ValorSeguro + c.ValorOutrasDA - c.ValorDesconto - c.ValorDescontoLinha);

            return queryMovimentos;
        }

        private decimal CalcularReceitaCumulativaLcm(ConfiguracaoRateioProporcional config, CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento)
        {
            // The same non-cumulative short-circuit as the CFOP variant, so no ledger query is
            // made in that case.
            if(_pisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.NaoCumulativo) { return decimal.Zero; }

            // TipoRateio 4 selects the cumulative-revenue accounts.
            var contas = ObterContasContabeis(config.ConfiguracoesRateioProporcionalContaContabil.Where(c => c.TipoRateio == 4).ToList());
            var somatorio = CalcularSomatorioLcm(dto, estabelecimento, contas);

            if (somatorio <= decimal.Zero) { return decimal.Zero; }

            return somatorio;
        }

        /// <summary>
        /// Queries ledger lines for the company database, the setting's date range, the given
        /// accounts and this establishment's business place. It returns credits minus debits, so
        /// revenue accounts come out positive, e.g. credit 500 and debit 120 give 380. Callers
        /// clamp non-positive results to zero.
        /// </summary>
        private decimal CalcularSomatorioLcm(CreditoPorEntidadeDTO dto, Estabelecimento estabelecimento, List<string> contas)
        {
            var parametrosBusca = new ParametrosBuscaLCM
            {
                CompanyDb = dto.CompanyDb, 
                DataInicial = _pisCofinsSetting.DataInicial, 
                DataFinal = _pisCofinsSetting.DataFinal, 
                ContasContabeis = contas.ToArray(),
                BPLIds = new []{ estabelecimento.BusinessPlaceId }
            };
            return dto.LancamentosContabeisReceitaBruta.ObterSomatorioLinhasLCMPorRateio(parametrosBusca)
                      .Sum(c => c.Credit - c.Debit);
        }

        /// <summary>
        /// Distinct CFOP codes of the configuration, used in Contains filters. Duplicates are
        /// removed so the list stays small; they would not change membership.
        /// </summary>
        private List<string> ObterCfops(ConfiguracaoRateioProporcional config)
        {
            return config.ConfiguracoesRateioProporcionalCFOP
                .Select(cfop => cfop.CFOP)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Distinct account codes from the configurations already filtered by TipoRateio; an empty
        /// input gives an empty array in the search parameters.
        /// </summary>
        private List<string> ObterContasContabeis(List<ConfiguracaoRateioProporcionalContaContabil> configs)
        {
            return configs
                .Select(c => c.ContaContabil)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Input for DefinirReceitaBruta; the caller's PisCofinsID value is replaced with the
        /// setting's Id before mapping.
        /// </summary>
        public class ReceitaBrutaDTO
        {
            public int PisCofinsID { get; set; }
            public decimal TotalReceitaNaoAcumulativaTributada { get; set; }
            public decimal TotalReceitaNaoAcumulativaNaoTributada { get; set; }
            public decimal TotalReceitaNaoAcumulativaExportacao { get; set; }
            public decimal TotalReceitaCumulativa { get; set; }
            public decimal Total { get; set; }
        }

        public static class ReceitaBrutaMapper
        {
            /// <summary>
            /// Copies each field one to one with no recalculation, so Total is stored as given even
            /// if it differs from the sum of the four buckets.
            /// </summary>
            public static ReceitaBrutaDetalhamento ToEntity(ReceitaBrutaDTO dto)
            {
                return new ReceitaBrutaDetalhamento
                {
                    PisCofinsID = dto.PisCofinsID,
                    TotalReceitaNaoAcumulativaTributada = dto.TotalReceitaNaoAcumulativaTributada,
                    TotalReceitaNaoAcumulativaNaoTributada = dto.TotalReceitaNaoAcumulativaNaoTributada,
                    TotalReceitaNaoAcumulativaExportacao = dto.TotalReceitaNaoAcumulativaExportacao,
                    TotalReceitaCumulativa = dto.TotalReceitaCumulativa,
                    Total = dto.Total
                };
            }
        }

        /// <summary>
        /// Input for DefinirCreditosPorEntidade: the establishments to report, the services and
        /// data sources the calculations read, and the store used for credit apportionment.
        /// </summary>
        public class CreditoPorEntidadeDTO
        {
            /// <summary>
            /// Selects the proportional allocation configurations; it is not used to filter
            /// movements or ledger lines.
            /// </summary>
            public int EntidadeId { get; set; }
            /// <summary>
            /// Passed to the ledger search to choose the company database.
            /// </summary>
            public string CompanyDb { get; set; }
            public List<Estabelecimento> Estabelecimentos { get; set; } = new List<Estabelecimento>();
            public ConfiguracaoRateioProporcionalServico ConfiguracaoRateioProporcionalServico { get; set; }
            /// <summary>
            /// Each Calcular method builds its own query on this source, and each query runs when
            /// Sum is called.
            /// </summary>
            public IQueryable<MovimentoContrib> Movimentos { get; set; }
            public ILancamentosContabeisReceitaBruta LancamentosContabeisReceitaBruta { get; set; }
            /// <summary>
            /// Shared by all establishments; ApurarOsImpostos reads its
            /// BaseApuracaoEntradasPorEntidade to pick each establishment's entries.
            /// </summary>
            public IContribStore ContribStore { get; set; }
        }
    }
}
