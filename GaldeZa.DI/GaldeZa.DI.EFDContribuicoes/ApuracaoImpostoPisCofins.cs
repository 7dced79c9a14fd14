/*
 * Builds the PIS and COFINS assessment records held in an IContribStore. Revenue rows become
 * M210/M610 contribution lines, grouped by contribution code and rate, and are totalled into
 * M200/M600 with credits, retentions and F700 deductions. Entry rows become M105/M505 credit
 * bases, which are rolled up into M100/M500 credits. ApurarImposto fixes the order of the steps:
 * PIS totals, COFINS totals, entry credits (which then recompute M200/M600 against the new
 * credits), the optional Cosit13 recalculation and, when the store reports IsFinanceira, lines
 * built from I100 records. Each step reads the store lists written by the steps before it, and the
 * credit passes also write TipoCreditoId and BaseCalculoCreditoId back onto the shared dictionary
 * values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using Obberel.DI;
using Obberel.Framework;

namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>
    /// Keeps no totals in its own fields; every result is read from and written to the
    /// IContribStore given to the constructor, apart from the static CstsEntradas list.
    /// </summary>
    public class ApuracaoImpostoPisCofins
    {
        /// <summary>
        /// Supplies settings, revenue totals and record lists, and receives the M100, M200, M500
        /// and M600 results; most methods read it directly rather than taking it as a parameter.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Built from the same store in the constructor; it runs the credit adjustment and credit
        /// calculation steps after M100 and M500 have been rebuilt.
        /// </summary>
        private readonly CalcularCreditosServico _calcularCreditosServico;
        /// <summary>
        /// Written to IndicadorCreditoDisponivel on every newly built M100 and M500.
        /// </summary>
        private const string _utilizarCreditoTotal = "0";
        private const string _utilizarCreditoParcial = "1";
        /// <summary>
        /// Leading-character prefixes compared with TipoCreditoId.ToString() in
        /// ObterValorBaseCalculoCreditoVariasReceitas. A type id whose text starts with "1" takes
        /// the taxed domestic share, "2" the untaxed domestic share and "3" the export share; e.g.
        /// type 301 takes the export share.
        /// </summary>
        private const string _tipoTributadoMercadoInterno = "1";
        private const string _tipoNaoTributadoMercadoInterno = "2";
        private const string _tipoExportacao = "3";

        /// <summary>
        /// CSTs whose revenue rows become M210/M610 lines; rows with any other CST are skipped by
        /// both output passes.
        /// </summary>
        public static readonly string[] CstPisCofins = { "01", "02", "03", "05" };
        /// <summary>
        /// Contribution codes handled as quantity based: their lines carry zero gross revenue, zero
        /// percentage rate and zero adjusted base, and the contribution is base quantity times unit
        /// rate, e.g. 500 units at 0.10 give 50.
        /// </summary>
        public static readonly int[] CodContriuicaoUnidadeMedidaProduto = { 3, 53, 32 };

        /// <summary>
        /// Entry CSTs that earn a credit in the current run. The field is static and is replaced by
        /// DefinirCstEntradas before the PIS and COFINS entry passes read it.
        /// </summary>
        public static string[] CstsEntradas = new string[] { };
        /// <summary>
        /// The direct list holds only single-revenue credit CSTs. The proportional list adds 53 to
        /// 56 and 63 to 66, which the entry passes split across revenue types.
        /// </summary>
        public static readonly string[] CstEntradaApropriacaoDireta = { "50", "51", "52", "60", "61", "62" };
        public static readonly string[] CstEntradaApropriacaoProporcional = { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };

        /// <summary>
        /// Credit CSTs tied to more than one revenue type; they go through the revenue-share split
        /// only under proportional apportionment.
        /// </summary>
        private static readonly string[] CSTCreditoVinculadoMaisDeUmaReceita = { "53", "63", "54", "64", "55", "65", "56", "66" };
        /// <summary>
        /// CSTs without credit. The no-credit M105/M505 builders return at once for them, and when
        /// the PIS CST is one of them the natureza lookup uses the COFINS CST instead.
        /// </summary>
        private static readonly string[] CSTsSemCreditos = { "70", "71", "72", "73", "74", "75", "98", "99" };

        /// <summary>
        /// Record type keys that have their own natureza configuration. They are turned into
        /// strings once, at type initialisation, so they can be compared with
        /// ApuracaoPisCofinsContrib.Registro.
        /// </summary>
        private static readonly string[] RegistrosComfiguracao = NaturezaTipoCreditoConstantes.RegistrosComfiguracao.Select(c => c.Key.ToString()).ToArray();

        /// <summary>
        /// Resolves the natureza and credit-type configuration for each entry row; see
        /// ObterNaturezaBaseCreditoConfig.
        /// </summary>
        private readonly NaturezaTipoCreditoConfigRepositorio _naturezaTipoCreditoConfigRepositorio = new NaturezaTipoCreditoConfigRepositorio();
        /// <summary>
        /// The two retention services are handed as delegates to CalcularValoresRetencao, the PIS
        /// one by CalcularM200 and the COFINS one by CalcularM600.
        /// </summary>
        private readonly ControleRetencaoPISServico _controleRetencaoPISServico = new ControleRetencaoPISServico();
        private readonly ControleRetencaoCOFINSServico _controleRetencaoCOFINSServico = new ControleRetencaoCOFINSServico();
        /// <summary>
        /// Applies base and contribution adjustments to a freshly built M210/M610 list before its
        /// totals are taken.
        /// </summary>
        private readonly CalcularAjustesContribuicoesServico _calcularAjustesContribuicoesServico = new CalcularAjustesContribuicoesServico();

        public ApuracaoImpostoPisCofins(IContribStore contribStore)
        {
            _storeContrib = contribStore;
            _calcularCreditosServico = new CalcularCreditosServico(contribStore);
        }

        /// <summary>
        /// Leaves _storeContrib and _calcularCreditosServico null. The public methods here read the
        /// store, so they need an instance built with the other constructor.
        /// </summary>
        public ApuracaoImpostoPisCofins() { }
        /// <summary>
        /// Efetua a apuração do imposto PIS e COFINS, com base nos ConcurrentDictionaries de PIS e COFINS
        /// </summary>
        public void ApurarImposto(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS, ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS, ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            // PIS must run before the entry credits. ApurarCreditoEntradas reads the M200 stored
            // here, recalculates it with the new M100 credits and takes deferred credits from its
            // M210 children. The COFINS step plays the same role for M600.
            ApurarPIS(BaseApuracaoPIS);
            ApurarCOFINS(BaseApuracaoCOFINS);
            ApurarCreditoEntradas(BaseApuracaoEntradas);
            // Runs after the credits so the Cosit13 recalculation sees the final M100 and M500
            // values. It does nothing unless the setting flag is on and both base-rate lines
            // exist.
            AdicionarAjustesCosit13();

            if (_storeContrib.IsFinanceira())
            {
                AdicionarRegistrosPorBlocoI();
            }
        }

        #region PIS
        /// <summary>
        /// Efetua a apuração do imposto PIS (CST 01, 02, 03 e 05), com base no ConcurrentDictionary da Base de Apuração do PIS Contribuições
        /// </summary>
        private void ApurarPIS(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS)
        {
            // Collects one M210 per contribution code and rate; CalcularM200 attaches this list to
            // the M200 it stores.
            var registrosM210 = new List<PisCofinsM210>();
            ApurarRegistrosPis(BaseApuracaoPIS, registrosM210);
            DefinirAjustesPIS(registrosM210);
            // Uses the store's current M100 records. In a non-cumulative run these are rebuilt
            // later, and ApurarCreditoEntradas recalculates this same M200 against them.
            CalcularM200(registrosM210, _storeContrib.M100Records, _storeContrib.PisCofinsSetting, _storeContrib.ControleCreditosPis1100);
        }

        /// <summary>
        /// Cria um registro do tipo M210, caso não exista, ou então atualiza os valores, caso já exista
        /// </summary>
        private void ApurarRegistrosPis(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS, List<PisCofinsM210> registrosM210)
        {
            // The first row with a new code and rate combination creates an M210, and later rows
            // add to it. Dictionary enumeration order decides which row creates the line and
            // therefore which rate values it keeps.
            foreach (var registroPIS in BaseApuracaoPIS)
            {
                if (CstPisCofins.Contains(registroPIS.Value.CSTPIS))
                {
                    // The code depends on CST and percentage rate. It drives both the grouping and
                    // the quantity-based handling in the helpers.
                    var codigoContribuicaoSocialPIS = EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(_storeContrib, registroPIS.Value.CSTPIS, registroPIS.Value.AliqPIS);

                    var registroM210 = ObterRegistroM210PorAliquotaECodigoContribuicao(registroPIS, registrosM210, codigoContribuicaoSocialPIS);

                    if (registroM210 == null)
                    {
                        AdicionarNovoM210(registroM210, registrosM210, registroPIS, codigoContribuicaoSocialPIS);
                    }
                    else
                    {
                        AtualizarM210Existente(registroM210, registroPIS, codigoContribuicaoSocialPIS);
                    }
                }
            }
        }

        private PisCofinsM210 ObterRegistroM210PorAliquotaECodigoContribuicao(KeyValuePair<string, ApuracaoPisCofinsContrib> registroPIS, List<PisCofinsM210> registrosM210, int codigoContribuicaoSocialPIS)
        {
            // A zero percentage rate marks a quantity-based row, so lines are matched on their
            // unit rate; otherwise on the percentage. Example: two rows at 1.65% with the same
            // code share one M210, while a row at 0% with unit rate 0.10 goes to the line whose
            // AliqPisQuantidade is 0.10.
            var registroM210 = registroPIS.Value.AliqPIS == decimal.Zero 
                                   ? registrosM210.Where(c => c.CodigoContribSocial == codigoContribuicaoSocialPIS && c.AliqPisQuantidade == registroPIS.Value.AliqPisValor).FirstOrDefault()
                                   : registrosM210.Where(c => c.CodigoContribSocial == codigoContribuicaoSocialPIS && c.AliqPis == registroPIS.Value.AliqPIS).FirstOrDefault();

            return registroM210;
        }

        private void AdicionarNovoM210(PisCofinsM210 registroM210, List<PisCofinsM210> registrosM210, KeyValuePair<string, ApuracaoPisCofinsContrib> registroPIS, int codigoContribuicaoSocialPIS)
        {
            // A row with zero gross revenue never creates a line, even if it carries a base. Once
            // a line exists, later zero-revenue rows still reach AtualizarM210Existente and add
            // their base and contribution.
            if (registroPIS.Value.ValorReceitaBruta == decimal.Zero) return;
            
            registroM210 = DBTaxOne.CreateObject<PisCofinsM210>();
            registroM210.EntidadeId = _storeContrib.EntidadeId;
            registroM210.CodigoContribSocial = codigoContribuicaoSocialPIS;
            registroM210.DocDate = DateTime.Now;
            // Quantity-based codes report no gross revenue and no percentage rate; their value is
            // carried only by BasePisQuantidade and AliqPisQuantidade.
            registroM210.ValorReceitaBruta = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? decimal.Zero : registroPIS.Value.ValorReceitaBruta;
            registroM210.ValorBaseCalculoContribuicao = registroPIS.Value.BasePIS;
            // Must run after the base is set and before the adjusted base and contribution below.
            // A matching manual M211 replaces ValorBaseCalculoContribuicao, and both of those
            // values are derived from it.
            AdicionarRegistrosM211GeradosManualmente(registroM210, _storeContrib);
            registroM210.AliqPis = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? decimal.Zero : registroPIS.Value.AliqPIS;
            registroM210.BasePisQuantidade = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? registroPIS.Value.QuantidadeBasePIS : decimal.Zero;
            registroM210.AliqPisQuantidade = registroPIS.Value.AliqPisValor;
            registroM210.ValorBaseCalculoContribuicaoAjustada = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? decimal.Zero : registroM210.ValorBaseCalculoContribuicao;
            // Quantity lines use quantity times unit rate. Otherwise, when gross revenue still
            // equals the base (no M211 changed it), the row's own ValorPIS is kept; else the new
            // base is taxed and rounded to cents. Example: revenue 1000, M211 base 800 and rate
            // 1.65 give 800 × 0.0165 = 13.20.
            var valorTotalContribuicao = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS)
                                                ? registroPIS.Value.QuantidadeBasePIS * registroPIS.Value.AliqPisValor
                                                : registroPIS.Value.ValorReceitaBruta == registroM210.ValorBaseCalculoContribuicao
                                                      ? registroPIS.Value.ValorPIS
                                                      : Math.Round(registroM210.ValorBaseCalculoContribuicao * (registroM210.AliqPis / 100), 2);
            registroM210.ValorTotalContribuicao = valorTotalContribuicao;
            // The period total starts equal to the contribution; M220 adjustments and M230
            // deferrals change it later in RecalcularApuracaoPis.
            registroM210.ValorTotalContribPeriodo = valorTotalContribuicao;
            registrosM210.Add(registroM210);
        }

        private void AtualizarM210Existente(PisCofinsM210 registroM210, KeyValuePair<string, ApuracaoPisCofinsContrib> registroPIS, int codigoContribuicaoSocialPIS)
        {
            // Gross revenue accumulates for percentage codes even when a manual M211 has fixed the
            // base.
            registroM210.ValorReceitaBruta += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? decimal.Zero : registroPIS.Value.ValorReceitaBruta;

            // A line that holds a manual M211 keeps the base and contribution taken from that
            // M211; later rows only add gross revenue.
            if (registroM210.M211List.Any()) return;
            
            registroM210.ValorBaseCalculoContribuicao += registroPIS.Value.BasePIS;
            registroM210.ValorBaseCalculoContribuicaoAjustada = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? decimal.Zero : registroM210.ValorBaseCalculoContribuicao;
            // Adds the rows' own ValorPIS amounts rather than recomputing from the summed base, so
            // the line total is the sum of the source values.
            registroM210.ValorTotalContribuicao += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? registroPIS.Value.QuantidadeBasePIS * registroPIS.Value.AliqPisValor : registroPIS.Value.ValorPIS;
            registroM210.ValorTotalContribPeriodo += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialPIS) ? registroPIS.Value.QuantidadeBasePIS * registroPIS.Value.AliqPisValor : registroPIS.Value.ValorPIS;
        }

        private void AdicionarRegistrosM211GeradosManualmente(PisCofinsM210 registroM210, IContribStore contribStore)
        {
            // Only the first manual M211 with the same contribution code is attached. The list is
            // no longer empty once it is added, so later matches are ignored.
            foreach (var registroM211 in contribStore.AjustesRegistroM211CriadosManualmente)
            {
                if (registroM210.CodigoContribSocial == registroM211.CodigoContribSocial && !registroM210.M211List.Any())
                {
                    // Set to the New state with parent id 0 so the reused manual record belongs to
                    // this freshly created M210 rather than to any earlier parent.
                    registroM211.StateRecord = eState.New;
                    registroM211.PisCofinsM210Id = 0;

                    // The line's base becomes the M211 base after specific exclusions;
                    // AdicionarNovoM210 then derives the adjusted base and contribution from it.
                    registroM210.ValorBaseCalculoContribuicao = registroM211.BaseCalculoAposExclusoesEspecificas;

                    registroM210.M211List.Add(registroM211);
                }
            }
        }

        private void DefinirAjustesPIS(List<PisCofinsM210> registrosM210)
        {
            // The base adjustments are applied before the contribution adjustments, and both
            // change the list in place before CalcularM200 sums it.
            _calcularAjustesContribuicoesServico.DefinirAjustesContribuicoesBaseCalculoPIS(registrosM210, _storeContrib);
            _calcularAjustesContribuicoesServico.DefinirAjustesContribuicoesPIS(registrosM210, _storeContrib);
        }

        /// <summary>
        /// Fills an M200 from its M210 lines, own and prior credits, retentions and F700
        /// deductions. A null registroM200 creates a new object; the recalculation paths pass the
        /// stored M200 to update it in place. Each derived value builds on the previous one, so the
        /// order of the assignments below matters.
        /// </summary>
        private void CalcularM200(List<PisCofinsM210> registrosM210, List<PisCofinsM100> registrosM100, PisCofinsSetting pisCofinsSetting, List<PisCofins1100> registros1100, PisCofinsM200 registroM200 = null)
        {
            if (registroM200 == null)
                registroM200 = DBTaxOne.CreateObject<PisCofinsM200>();

            // The cumulative total is a plain, unrounded sum of ValorTotalContribPeriodo over
            // lines with these cumulative codes.
            registroM200.ValorTotalContribCumulativaPeriodo = registrosM210.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa)
                                                                        .Sum(c => c.ValorTotalContribPeriodo);

            registroM200.PisCofinsSettingId = pisCofinsSetting.Id;
            registroM200.DocDate = pisCofinsSetting.DataInicial;
            registroM200.EntidadeId = pisCofinsSetting.EntidadeId;
            // The M200 holds the list by reference, so later changes to these M210 objects or to
            // the list are seen through it.
            registroM200.M210List = registrosM210;

            // The non-cumulative total is rounded to cents before any credit is deducted from it.
            registroM200.ValorContribNaoCumulativa = Math.Round(registrosM210.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa)
                                                                          .Sum(c => c.ValorTotalContribPeriodo), 2);

            var valorCreditoDescontado = registrosM100.Sum(c => c.ValorCreditoDescontado);

            // The own-period credit is capped at the non-cumulative contribution: credits of 1200
            // against 1000 give 1000, while credits of 300 give 300.
            registroM200.ValorCreditoDescontadoPeriodoProprio = valorCreditoDescontado > registroM200.ValorContribNaoCumulativa ? registroM200.ValorContribNaoCumulativa : registrosM100.Sum(c => c.ValorCreditoDescontado);
            // Prior-period credits are the 1100 control rows marked as used by the current setting
            // id, summed by their discount amount.
            registroM200.ValorCreditoDescontadoPeriodoAnterior = registros1100.Where(c => c.PisCofinsSettingIdUsouCredito == _storeContrib.PisCofinsSetting.Id).Sum(c => c.ValorCreditoDescontoEscrituracao);
            // Amount due = non-cumulative contribution − own credit − prior credit; e.g. 1000 −
            // 300 − 200 = 500.
            registroM200.ValorContribNaoCumulativaDevida = registroM200.ValorContribNaoCumulativa - registroM200.ValorCreditoDescontadoPeriodoProprio - registroM200.ValorCreditoDescontadoPeriodoAnterior;
            
            // Retention is requested separately for the non-cumulative amount due and for the
            // cumulative total; the lambda binds the PIS retention service.
            var (valorRetencaoNaoCumulativo, valorRetencaoCumulativo) = CalcularValoresRetencao(
                        registroM200.ValorContribNaoCumulativaDevida,
                        registroM200.ValorTotalContribCumulativaPeriodo,
                        (storeContrib, valorContribuicao, naturezaReceita) => _controleRetencaoPISServico.ObterValorRetencaoPIS(storeContrib, valorContribuicao, naturezaReceita));

            registroM200.ValorRetidoFontePeriodoNaoCumulativo = valorRetencaoNaoCumulativo;
            registroM200.ValorRetidoFontePeriodoCumulativo = valorRetencaoCumulativo;

            // F700 deductions, taking the PIS value of each F700 record.
            var (outrasDeducoesConformeF700Devida, outrasDeducoesConformeF700TotalCumulativa) = CalcularValorOutrasConformeF700(f => f.ValorPisPasep);

            registroM200.ValorOutrasDeducoesNaoCumulativo = outrasDeducoesConformeF700Devida;
            // Amount to pay = amount due − amount retained − other deductions, worked out for each
            // regime and then summed into the overall total.
            registroM200.ValorContribNaoCumulativaRecolherPagar = registroM200.ValorContribNaoCumulativaDevida - registroM200.ValorRetidoFontePeriodoNaoCumulativo - registroM200.ValorOutrasDeducoesNaoCumulativo;
            registroM200.ValorOutrasDeducoesCumulativo = outrasDeducoesConformeF700TotalCumulativa;
            registroM200.ValorContribCumulativaRecolherPagar = registroM200.ValorTotalContribCumulativaPeriodo - registroM200.ValorRetidoFontePeriodoCumulativo - registroM200.ValorOutrasDeducoesCumulativo;
            registroM200.ValorTotalContribRecolherPagar = registroM200.ValorContribNaoCumulativaRecolherPagar + registroM200.ValorContribCumulativaRecolherPagar;

            // Replaces the stored M200. With no M210 lines the store ends with no M200, so the
            // later entry and Cosit13 steps skip their PIS recalculation.
            if (_storeContrib != null)
            {
                _storeContrib.M200Records.Clear();
                if (registrosM210.Any()) _storeContrib.M200Records.Add(registroM200);
            }
        }

        #endregion

        #region COFINS
        /// <summary>
        /// Efetua a apuração do imposto COFINS (CST 01, 02, 03 e 05), com base no ConcurrentDictionary da Base de Apuração da COFINS Contribuições
        /// </summary>
        private void ApurarCOFINS(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS)
        {
            // Same flow as the PIS pass, driven by CSTCOFINS, BaseCOFINS and M610 records.
            var registrosM610 = new List<PisCofinsM610>();
            ApurarRegistrosCofins(BaseApuracaoCOFINS, registrosM610);
            DefinirAjustesCOFINS(registrosM610);
            // Uses the current M500 records; ApurarCreditoEntradas recalculates this M600 once
            // M500 has been rebuilt.
            CalcularM600(registrosM610, _storeContrib.M500Records, _storeContrib.PisCofinsSetting, _storeContrib.ControleCreditosCofins1500);
        }

        /// <summary>
        /// Cria um registro do tipo M610, caso não exista, ou então atualiza os valores, caso já exista
        /// </summary>
        private void ApurarRegistrosCofins(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS, List<PisCofinsM610> registrosM610)
        {
            // Rows are grouped by COFINS contribution code and rate. The first row of a
            // combination creates the M610 and later rows add to it.
            foreach (var registroCOFINS in BaseApuracaoCOFINS)
            {
                if (CstPisCofins.Contains(registroCOFINS.Value.CSTCOFINS))
                {
                    var codigoContribuicaoSocialCOFINS = EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialCOFINS(_storeContrib, registroCOFINS.Value.CSTCOFINS, registroCOFINS.Value.AliqCOFINS);

                    var registroM610 = ObterRegistroM610PorAliquotaECodigoContribuicao(registroCOFINS, registrosM610, codigoContribuicaoSocialCOFINS);

                    if (registroM610 == null)
                    {
                        AdicionarNovoM610(registroM610, registrosM610, registroCOFINS, codigoContribuicaoSocialCOFINS);
                    }
                    else
                    {
                        AtualizarM610Existente(registroM610, registroCOFINS, codigoContribuicaoSocialCOFINS);
                    }
                }
            }
        }

        private PisCofinsM610 ObterRegistroM610PorAliquotaECodigoContribuicao(KeyValuePair<string, ApuracaoPisCofinsContrib> registroCOFINS, List<PisCofinsM610> registrosM610, int codigoContribuicaoSocialCOFINS)
        {
            // A zero COFINS percentage means a quantity-based row, matched on
            // AliqCofinsQuantidade; otherwise lines are matched on the percentage.
            var registroM610 = registroCOFINS.Value.AliqCOFINS == decimal.Zero
                                   ? registrosM610.Where(c => c.CodigoContribSocial == codigoContribuicaoSocialCOFINS && c.AliqCofinsQuantidade == registroCOFINS.Value.AliqCofinsValor).FirstOrDefault()
                                   : registrosM610.Where(c => c.CodigoContribSocial == codigoContribuicaoSocialCOFINS && c.AliqCofins == registroCOFINS.Value.AliqCOFINS).FirstOrDefault();

            return registroM610;
        }

        private void AdicionarNovoM610(PisCofinsM610 registroM610, List<PisCofinsM610> registrosM610, KeyValuePair<string, ApuracaoPisCofinsContrib> registroCOFINS, int codigoContribuicaoSocialCOFINS)
        {
            // Zero-revenue rows never start a line, though they can still add to an existing one.
            if (registroCOFINS.Value.ValorReceitaBruta == decimal.Zero) return;

            registroM610 = DBTaxOne.CreateObject<PisCofinsM610>();
            registroM610.EntidadeId = _storeContrib.EntidadeId;
            registroM610.CodigoContribSocial = codigoContribuicaoSocialCOFINS;
            registroM610.DocDate = DateTime.Now;
            registroM610.ValorReceitaBruta = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? decimal.Zero : registroCOFINS.Value.ValorReceitaBruta;
            registroM610.ValorBaseCalculoContribuicao = registroCOFINS.Value.BaseCOFINS;
            // Must come before the adjusted base and contribution, because a matching manual M611
            // replaces the base they are derived from.
            AdicionarRegistrosM611GeradosManualmente(registroM610, _storeContrib);
            registroM610.AliqCofins = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? decimal.Zero : registroCOFINS.Value.AliqCOFINS;
            registroM610.BaseCofinsQuantidade = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? registroCOFINS.Value.QuantidadeBaseCOFINS : decimal.Zero;
            registroM610.AliqCofinsQuantidade = registroCOFINS.Value.AliqCofinsValor;
            registroM610.ValorBaseCalculoContribuicaoAjustada = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? decimal.Zero : registroM610.ValorBaseCalculoContribuicao;
            // Quantity codes: quantity × unit rate. Otherwise the row's ValorCOFINS is kept while
            // revenue equals base, else the base is taxed and rounded; e.g. base 800 at 7.6 gives
            // 60.80.
            var valorTotalContribuicao = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS)
                                                ? registroCOFINS.Value.QuantidadeBaseCOFINS * registroCOFINS.Value.AliqCofinsValor
                                                : registroCOFINS.Value.ValorReceitaBruta == registroM610.ValorBaseCalculoContribuicao
                                                      ? registroCOFINS.Value.ValorCOFINS
                                                      : Math.Round(registroM610.ValorBaseCalculoContribuicao * (registroM610.AliqCofins / 100), 2);
            registroM610.ValorTotalContribuicao = valorTotalContribuicao;
            registroM610.ValorTotalContribPeriodo = valorTotalContribuicao;
            registrosM610.Add(registroM610);
        }

        private void AtualizarM610Existente(PisCofinsM610 registroM610, KeyValuePair<string, ApuracaoPisCofinsContrib> registroCOFINS, int codigoContribuicaoSocialCOFINS)
        {
            registroM610.ValorReceitaBruta += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? decimal.Zero : registroCOFINS.Value.ValorReceitaBruta;

            // Lines holding a manual M611 keep the base and contribution taken from it; later rows
            // only add gross revenue.
            if (registroM610.M611List.Any()) return;

            registroM610.ValorBaseCalculoContribuicao += registroCOFINS.Value.BaseCOFINS;
            registroM610.ValorBaseCalculoContribuicaoAjustada = CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? decimal.Zero : registroM610.ValorBaseCalculoContribuicao;
            registroM610.ValorTotalContribuicao += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? registroCOFINS.Value.QuantidadeBaseCOFINS * registroCOFINS.Value.AliqCofinsValor : registroCOFINS.Value.ValorCOFINS;
            registroM610.ValorTotalContribPeriodo += CodContriuicaoUnidadeMedidaProduto.Contains(codigoContribuicaoSocialCOFINS) ? registroCOFINS.Value.QuantidadeBaseCOFINS * registroCOFINS.Value.AliqCofinsValor : registroCOFINS.Value.ValorCOFINS;
        }

        private void AdicionarRegistrosM611GeradosManualmente(PisCofinsM610 registroM610, IContribStore contribStore)
        {
            foreach (var registroM611 in contribStore.AjustesRegistroM611CriadosManualmente)
            {
                // Attaches at most one manual M611, the first whose contribution code matches, and
                // resets it to New with parent id 0.
                if (registroM610.CodigoContribSocial == registroM611.CodigoContribSocial && !registroM610.M611List.Any())
                {
                    registroM611.StateRecord = eState.New;
                    registroM611.PisCofinsM610Id = 0;

                    registroM610.ValorBaseCalculoContribuicao = registroM611.BaseCalculoAposExclusoesEspecificas;

                    registroM610.M611List.Add(registroM611);
                }
            }
        }

        private void DefinirAjustesCOFINS(List<PisCofinsM610> registrosM610)
        {
            _calcularAjustesContribuicoesServico.DefinirAjustesContribuicoesBaseCalculoCOFINS(registrosM610, _storeContrib);
            _calcularAjustesContribuicoesServico.DefinirAjustesContribuicoesCOFINS(registrosM610, _storeContrib);
        }

        /// <summary>
        /// COFINS counterpart of CalcularM200, with the same chain: cumulative sum, rounded
        /// non-cumulative sum, capped own credit, prior 1500 credits, retentions, F700 deductions
        /// and amounts to pay.
        /// </summary>
        private void CalcularM600(List<PisCofinsM610> registrosM610, List<PisCofinsM500> registrosM500, PisCofinsSetting pisCofinsSetting, List<PisCofins1500> registros1500, PisCofinsM600 registroM600 = null)
        {
            if (registroM600 == null)
                registroM600 = DBTaxOne.CreateObject<PisCofinsM600>();

            registroM600.ValorTotalContribCumulativaPeriodo = registrosM610.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria
                                                                                    || c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa)
                                                                        .Sum(c => c.ValorTotalContribPeriodo);

            registroM600.PisCofinsSettingId = pisCofinsSetting.Id;
            registroM600.EntidadeId = pisCofinsSetting.EntidadeId;
            registroM600.DocDate = pisCofinsSetting.DataInicial;
            registroM600.M610List = registrosM610;

            registroM600.ValorContribNaoCumulativa = Math.Round(registrosM610.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus
                                                                                      || c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa)
                                                                          .Sum(c => c.ValorTotalContribPeriodo), 2);

            var valorCreditoDescontado = registrosM500.Sum(c => c.ValorCreditoDescontado);

            // Own-period credit from M500 is capped at the non-cumulative contribution, e.g.
            // credits of 900 against 760 give 760.
            registroM600.ValorCreditoDescontadoPeriodoProprio = valorCreditoDescontado > registroM600.ValorContribNaoCumulativa ? registroM600.ValorContribNaoCumulativa : registrosM500.Sum(c => c.ValorCreditoDescontado);
            registroM600.ValorCreditoDescontadoPeriodoAnterior = registros1500.Where(c => c.PisCofinsSettingIdUsouCredito == _storeContrib.PisCofinsSetting.Id).Sum(c => c.ValorCreditoDescontoEscrituracao);
            registroM600.ValorContribNaoCumulativaDevida = registroM600.ValorContribNaoCumulativa - registroM600.ValorCreditoDescontadoPeriodoProprio - registroM600.ValorCreditoDescontadoPeriodoAnterior;

            // The lambda binds the COFINS retention service; the split rules live in
            // CalcularValoresRetencao.
            var (valorRetencaoNaoCumulativo, valorRetencaoCumulativo) = CalcularValoresRetencao(
                        registroM600.ValorContribNaoCumulativaDevida,
                        registroM600.ValorTotalContribCumulativaPeriodo,
                        (storeContrib, valorContribuicao, naturezaReceita) => _controleRetencaoCOFINSServico.ObterValorRetencaoCOFINS(storeContrib, valorContribuicao, naturezaReceita));

            registroM600.ValorRetidoFontePeriodoNaoCumulativo = valorRetencaoNaoCumulativo;
            registroM600.ValorRetidoFontePeriodoCumulativo = valorRetencaoCumulativo;

            // F700 deductions, taking the COFINS value of each record.
            var (outrasDeducoesConformeF700Devida, outrasDeducoesConformeF700TotalCumulativa) = CalcularValorOutrasConformeF700(f => f.ValorCofins);

            registroM600.ValorOutrasDeducoesNaoCumulativo = outrasDeducoesConformeF700Devida;
            registroM600.ValorContribNaoCumulativaRecolherPagar = registroM600.ValorContribNaoCumulativaDevida - registroM600.ValorRetidoFontePeriodoNaoCumulativo - registroM600.ValorOutrasDeducoesNaoCumulativo;
            registroM600.ValorOutrasDeducoesCumulativo = outrasDeducoesConformeF700TotalCumulativa;
            registroM600.ValorContribCumulativaRecolherPagar = registroM600.ValorTotalContribCumulativaPeriodo - registroM600.ValorRetidoFontePeriodoCumulativo - registroM600.ValorOutrasDeducoesCumulativo;
            registroM600.ValorTotalContribRecolherPagar = registroM600.ValorContribNaoCumulativaRecolherPagar + registroM600.ValorContribCumulativaRecolherPagar;

            // Replaces the stored M600. No M610 lines leave the store with none, which makes later
            // COFINS recalculations skip.
            if (_storeContrib != null)
            {
                _storeContrib.M600Records.Clear();
                if (registrosM610.Any()) _storeContrib.M600Records.Add(registroM600);
            }
        }

        /// <summary>
        /// Record types listed in RegistrosComfiguracao are resolved by record type alone; every
        /// other row is resolved by CST, CFOP, usage, entity and both rates.
        /// </summary>
        private NaturezaTipoCreditoConfig ObterNaturezaBaseCreditoConfig(ApuracaoPisCofinsContrib apuracaoPisCofinsContrib, int entidadeId)
        {
            if (RegistrosComfiguracao.Contains(apuracaoPisCofinsContrib.Registro))
            {
                return _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(apuracaoPisCofinsContrib);
            }

            // When the PIS CST carries no credit the COFINS CST drives the lookup; e.g. PIS 70
            // with COFINS 50 looks up CST 50.
            var cst = CSTsSemCreditos.Contains(apuracaoPisCofinsContrib.CSTPIS) ? apuracaoPisCofinsContrib.CSTCOFINS : apuracaoPisCofinsContrib.CSTPIS;
            // A positive unit rate takes precedence over the percentage, so quantity-based rows
            // are looked up by their unit rate.
            var aliqPIS = apuracaoPisCofinsContrib.AliqPisValor > decimal.Zero ? apuracaoPisCofinsContrib.AliqPisValor : apuracaoPisCofinsContrib.AliqPIS;
            var aliqCOFINS = apuracaoPisCofinsContrib.AliqCofinsValor > decimal.Zero ? apuracaoPisCofinsContrib.AliqCofinsValor : apuracaoPisCofinsContrib.AliqCOFINS;
            var naturezaBaseCredConfig = _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPor(cst, apuracaoPisCofinsContrib.Cfop, apuracaoPisCofinsContrib.Utilizacao, entidadeId, aliqPIS, aliqCOFINS);
            // PreencherLinhas runs only on this path; configurations returned by record type are
            // used as the repository returns them.
            naturezaBaseCredConfig.PreencherLinhas();

            return naturezaBaseCredConfig;
        }

        #endregion

        #region ApuracaoCreditos

        /// <summary>
        /// Credits exist only outside the purely cumulative regime. For Cumulativo the M200/M600
        /// from the first passes are final.
        /// </summary>
        private void ApurarCreditoEntradas(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            if (_storeContrib.PisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.Cumulativo) return;

            // Must run before both entry passes, because they read the static CstsEntradas that
            // this call sets.
            DefinirCstEntradas();
            ApurarPISEntradas(BaseApuracaoEntradas);
            ApurarCOFINSEntradas(BaseApuracaoEntradas);

            // Second M200 pass. The first pass ran before M100 was rebuilt, so own-period credits
            // are recomputed against the new values on the same stored M200 object.
            if (_storeContrib.M200Records.Any())
                CalcularM200(_storeContrib.M200Records.First().M210List, _storeContrib.M100Records, _storeContrib.PisCofinsSetting, _storeContrib.ControleCreditosPis1100, _storeContrib.M200Records.First());

            // Second M600 pass, recomputing own-period credits against the M500 records rebuilt by
            // the COFINS entry pass.
            if (_storeContrib.M600Records.Any())
                CalcularM600(_storeContrib.M600Records.First().M610List, _storeContrib.M500Records, _storeContrib.PisCofinsSetting, _storeContrib.ControleCreditosCofins1500, _storeContrib.M600Records.First());
        }

        private void ApurarPISEntradas(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            if (_storeContrib.PisCofinsSetting.IncidenciaTributariaEnum == IncidenciaTributariaEnum.Cumulativo) return;

            var registrosM105 = new List<PisCofinsM105>();
            // The order matters: M105 bases first, then the M100 totals built from them, then the
            // credit adjustments, then deferred credits from the M230 children of M210, and the
            // credit calculation last.
            ApurarRegistrosPisEntradas(BaseApuracaoEntradas, registrosM105);
            CalcularTotalM100(registrosM105);
            DefinirAjustesCreditoPIS();

            // Deferred credits come from the M230 lists under the stored M210 lines. Without an
            // M200, the M100 deferred values stay at the zero set by CalcularTotalM100.
            if (_storeContrib.M200Records.Any())
                AtualizarCreditoDiferidoM100(_storeContrib.M100Records, _storeContrib.M200Records.First().M210List);

            CalcularCreditoPIS();
        }

        private void ApurarRegistrosPisEntradas(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas, List<PisCofinsM105> registrosM105)
        {
            // Loads the credit base table once per pass into an id and description list; it is
            // used only to fill DescricaoCredito.
            var baseCalculo = ((BaseCalculoCredito)DBTaxOne.CreateObject<BaseCalculoCredito>()).GetData().AsEnumerable().Select(c => new BaseCalculo
            {
                Id = c.Field<int>("ID"),
                Descricao = c.Field<string>("Description"),
            }).ToList();

            foreach (var baseApuracaoEntrada in BaseApuracaoEntradas)
            {
                // Rows whose PIS CST is in CstsEntradas earn a credit. Under direct apportionment
                // other rows still get zero-credit M105 lines unless their CST is in
                // CSTsSemCreditos; under proportional apportionment they are skipped.
                if (CstsEntradas.Contains(baseApuracaoEntrada.Value.CSTPIS))
                {
                    // Multi-revenue CSTs are split by revenue shares only under proportional
                    // apportionment; otherwise they are treated as single revenue.
                    if (CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTPIS) &&
                        _storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
                    {
                        DefinirRegistroM105VariasReceitas(baseApuracaoEntrada, registrosM105, baseCalculo);
                    }
                    else
                    {
                        DefinirRegistroM105UnicaReceita(baseApuracaoEntrada, registrosM105, baseCalculo);
                    }
                }
                else
                {
                    if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Direta)
                    {
                        DefinirRegistroM105VariasReceitasSemCredito(baseApuracaoEntrada, registrosM105, baseCalculo);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the configuration's first base code and first credit type. Lines are matched on
        /// base code, credit type, CST and percentage rate.
        /// </summary>
        private void DefinirRegistroM105UnicaReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            string codigoNatureza = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito();

            var registroM105 = registrosM105.Where(c =>
                    c.CodigoBaseCalculoCredito == codigoNatureza &&
                    c.TipoCredito == naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito() &&
                    baseApuracaoEntrada.Value.CSTPIS == c.CstPis &&
                    c.AliqPis == baseApuracaoEntrada.Value.AliqPIS)
                .FirstOrDefault();

            // Writes the chosen credit type and base code back onto the shared row; the COFINS
            // pass later writes to the same fields.
            baseApuracaoEntrada.Value.TipoCreditoId = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
            baseApuracaoEntrada.Value.BaseCalculoCreditoId = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>();

            if (registroM105 == null)
            {
                registroM105 = DBTaxOne.CreateObject<PisCofinsM105>();
                registroM105.DocDate = _storeContrib.DataFinal;
                registroM105.EntidadeId = _storeContrib.EntidadeId;
                registroM105.CodigoBaseCalculoCredito = codigoNatureza;
                registroM105.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                registroM105.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;
                // Only apportioned rows feed BaseCalculoPIS, the amount whose cumulative share is
                // removed. With NaoRatearParcelaBaseCalculo the row's base counts toward credit in
                // full.
                registroM105.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BasePIS;
                // Example, proportional apportionment with cumulative revenue 250 of total 1000:
                // base 400 gives a parcela of 100.00 and a credit base of 300.
                registroM105.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM105.BaseCalculoPIS);
                registroM105.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BasePIS - registroM105.ParcelaValorTotalBaseCalculo;
                registroM105.ValorBaseCalculoCredito = registroM105.ValorTotalBaseCalculoCredito;
                registroM105.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                registroM105.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                // First throws InvalidOperationException when no table row has this id. The catch
                // leaves DescricaoCredito unset, and the line is still added.
                try
                {
                    registroM105.DescricaoCredito = baseCalculo.Where(c => c.Id == naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>()).First().Descricao;
                }
                catch (Exception) { }
                registroM105.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                registroM105.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                registroM105.TipoCredito = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
                registrosM105.Add(registroM105);
            }
            else
            {
                // On an existing line the parcela is recomputed from the accumulated apportioned
                // base and subtracted from the accumulated total, not row by row.
                registroM105.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BasePIS;
                registroM105.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;
                registroM105.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM105.BaseCalculoPIS);
                registroM105.ValorTotalBaseCalculoCredito = registroM105.ValorTotalBaseCalculo - registroM105.ParcelaValorTotalBaseCalculo;
                registroM105.ValorBaseCalculoCredito = registroM105.ValorTotalBaseCalculoCredito;
                registroM105.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                registroM105.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
            }
        }

        /// <summary>
        /// Returns the cumulative share of a base. Any apportionment other than proportional
        /// removes nothing. Proportional removes base × cumulative revenue ÷ total revenue, rounded
        /// to cents, and zero total revenue returns zero instead of dividing by zero.
        /// </summary>
        private decimal ObterParcelaValorTotalBaseCalculo(decimal baseCalculo)
        {
            if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
            {
                if (_storeContrib.ReceitaBrutaTotal == decimal.Zero) return decimal.Zero;

                var parte = _storeContrib.ReceitaBrutaCumulativa / _storeContrib.ReceitaBrutaTotal;

                return Math.Round(baseCalculo * parte, 2);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Falls back to the single-revenue builder when the configuration lists no credit types.
        /// </summary>
        private void DefinirRegistroM105VariasReceitas(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM105UnicaReceita(baseApuracaoEntrada, registrosM105, baseCalculo);
                return;
            }

            GerarRegistro105ComVariosTiposDeReceita(baseApuracaoEntrada, registrosM105, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// Each configured credit type gets its own M105 holding the row's full base, and its
        /// credit base is that type's revenue share. Example: CST 53 with base 1000 and taxed and
        /// untaxed domestic revenue of 600 and 400 gives credit bases of 600 and 400 on the two
        /// types.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo, NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (var tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                string codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                // When the row's percentage is zero the unit rate is matched instead, unlike the
                // single-revenue builder, which always compares the percentage.
                var registroM105 =
                    registrosM105.Where(c =>
                            c.CodigoBaseCalculoCredito == codigoNatureza &&
                            c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                            baseApuracaoEntrada.Value.CSTPIS == c.CstPis &&
                            (baseApuracaoEntrada.Value.AliqPIS == decimal.Zero
                                ? c.AliqPisQuant == baseApuracaoEntrada.Value.AliqPisValor
                                : c.AliqPis == baseApuracaoEntrada.Value.AliqPIS))
                        .FirstOrDefault();
                
                // Each iteration overwrites these row fields, so the row ends up carrying the last
                // configured type.
                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registroM105 == null)
                {
                    registroM105 = DBTaxOne.CreateObject<PisCofinsM105>();
                    registroM105.DocDate = _storeContrib.DataFinal;
                    registroM105.EntidadeId = _storeContrib.EntidadeId;
                    registroM105.CodigoBaseCalculoCredito = codigoNatureza;
                    registroM105.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                    registroM105.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;
                    registroM105.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BasePIS;
                    registroM105.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM105.BaseCalculoPIS);
                    registroM105.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BasePIS - registroM105.ParcelaValorTotalBaseCalculo;
                    // The split is applied to the credit base after the cumulative parcela has
                    // been removed.
                    registroM105.ValorBaseCalculoCredito = ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId, baseApuracaoEntrada.Value.CSTPIS, registroM105.ValorTotalBaseCalculoCredito);
                    registroM105.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registroM105.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    try
                    {
                        registroM105.DescricaoCredito = baseCalculo.Where(c => c.Id == tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId).First().Descricao;
                    }
                    catch (Exception) { }
                    registroM105.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                    registroM105.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                    registroM105.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM105.Add(registroM105);
                }
                else
                {
                    registroM105.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BasePIS;
                    registroM105.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;
                    registroM105.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM105.BaseCalculoPIS);
                    registroM105.ValorTotalBaseCalculoCredito = registroM105.ValorTotalBaseCalculo - registroM105.ParcelaValorTotalBaseCalculo;
                    // Recomputed from the accumulated credit base each time, so the share is
                    // applied to the total rather than summed per row.
                    registroM105.ValorBaseCalculoCredito = ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId, baseApuracaoEntrada.Value.CSTPIS, registroM105.ValorTotalBaseCalculoCredito);
                    registroM105.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registroM105.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                }
            }
        }

        /// <summary>
        /// The CST pair chooses which revenue totals form the denominator, and the type's leading
        /// character chooses the numerator. Any other CST, or a prefix not listed for the pair,
        /// gives zero. Example: CST 54 with type 301 takes the export share of taxed domestic plus
        /// export revenue.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoVariasReceitas(int tipoCreditoId, string CST, decimal valorTotalBaseCalculoCredito)
        {
            switch (CST)
            {
                case "53":
                case "63":
                    if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoTributadoMercadoInterno53_63(valorTotalBaseCalculoCredito);
                    }
                    
                    if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoNaoTribtadoMercadoInterno53_63(valorTotalBaseCalculoCredito);
                    }

                    return decimal.Zero;
                case "54":
                case "64":
                    if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoTributadoMercadoInterno54_64(valorTotalBaseCalculoCredito);
                    }
                    
                    if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                    {
                        return ObterValorBaseCalculoCreditoExportacao54_64(valorTotalBaseCalculoCredito);
                    }

                    return decimal.Zero;
                case "55":
                case "65":
                    if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno55_65(valorTotalBaseCalculoCredito);
                    }

                    if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                    {
                        return ObterValorBaseCalculoCreditoExportacao55_65(valorTotalBaseCalculoCredito);
                    }

                    return decimal.Zero;
                case "56":
                case "66":
                    if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoTributadoMercadoInterno56_66(valorTotalBaseCalculoCredito);
                    }
                    
                    if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                    {
                        return ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno56_66(valorTotalBaseCalculoCredito);
                    }

                    if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                    {
                        return ObterValorBaseCalculoCreditoExportacao56_66(valorTotalBaseCalculoCredito);
                    }

                    return decimal.Zero;
                default: return decimal.Zero;
            }
        }

        /// <summary>
        /// Taxed domestic share of taxed plus untaxed domestic non-cumulative revenue; 600 and 400
        /// with base 1000 give 600.00. A zero total returns zero.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno53_63(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno / totalbase), 2);
        }

        /// <summary>
        /// Untaxed domestic share of the same total; 400.00 in that example. Each share is rounded
        /// on its own with Math.Round's default to-even rule, so base 0.01 split evenly gives 0.00
        /// to each part.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTribtadoMercadoInterno53_63(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno / totalbase), 2);
        }

        /// <summary>
        /// Taxed domestic share of taxed domestic plus export revenue; e.g. 700 and 300 with base
        /// 500 gives 350.00.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno54_64(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno / totalbase), 2);
        }

        /// <summary>
        /// Export share of the same total; 150.00 in that example.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao54_64(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaExportacao / totalbase), 2);
        }

        /// <summary>
        /// Untaxed domestic share of untaxed domestic plus export revenue; zero total returns zero.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno55_65(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno / totalbase), 2);
        }

        /// <summary>
        /// Export share of untaxed domestic plus export revenue.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao55_65(decimal valorBaseCalculoCredito)
        {
            var totalbase = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalbase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaExportacao / totalbase), 2);
        }

        /// <summary>
        /// Three-way split over untaxed domestic, taxed domestic and export revenue; 200, 500 and
        /// 300 with base 1000 give 500.00 to the taxed type.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno56_66(decimal valorBaseCalculoCredito)
        {
            var totalBase = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalBase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno / totalBase), 2);
        }

        /// <summary>
        /// Untaxed domestic share of the three-way total; 200.00 in the same example.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno56_66(decimal valorBaseCalculoCredito)
        {
            var totalBase = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalBase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno / totalBase), 2);
        }

        /// <summary>
        /// Export share of the three-way total; 300.00 in the same example.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao56_66(decimal valorBaseCalculoCredito)
        {
            var totalBase = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                            _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (totalBase == decimal.Zero) return decimal.Zero;

            return Math.Round(valorBaseCalculoCredito * (_storeContrib.ReceitaBrutaNaoAcumulativaExportacao / totalBase), 2);
        }

        /// <summary>
        /// Zero-credit path used under direct apportionment for CSTs outside the direct credit
        /// list. CSTs in CSTsSemCreditos produce no line, and with no configured types the
        /// single-revenue builder is used, which does set a credit base.
        /// </summary>
        private void DefinirRegistroM105VariasReceitasSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            if (CSTsSemCreditos.Contains(baseApuracaoEntrada.Value.CSTPIS)) return;

            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            
            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM105UnicaReceita(baseApuracaoEntrada, registrosM105, baseCalculo);
                return;
            }

            GerarRegistro105ComVariosTiposDeReceitaSemCredito(baseApuracaoEntrada, registrosM105, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// One M105 per configured credit type that records the total base and quantities but keeps
        /// the parcela and the credit base at zero.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceitaSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo, NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (var tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                string codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                // Matched on base code, credit type, CST and percentage rate only.
                var registroM105 =
                    registrosM105.Where(c =>
                            c.CodigoBaseCalculoCredito == codigoNatureza &&
                            c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                            baseApuracaoEntrada.Value.CSTPIS == c.CstPis &&
                            c.AliqPis == baseApuracaoEntrada.Value.AliqPIS)
                    .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registroM105 == null)
                {
                    registroM105 = DBTaxOne.CreateObject<PisCofinsM105>();
                    registroM105.DocDate = _storeContrib.DataFinal;
                    registroM105.EntidadeId = _storeContrib.EntidadeId;
                    registroM105.CodigoBaseCalculoCredito = codigoNatureza;
                    registroM105.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                    registroM105.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;
                    registroM105.ParcelaValorTotalBaseCalculo = decimal.Zero;
                    registroM105.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BasePIS - registroM105.ParcelaValorTotalBaseCalculo;
                    registroM105.ValorBaseCalculoCredito = decimal.Zero;
                    registroM105.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registroM105.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    try
                    {
                        registroM105.DescricaoCredito = baseCalculo.Where(c => c.Id == tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId).First().Descricao;
                    }
                    catch (Exception) { }
                    registroM105.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                    registroM105.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                    registroM105.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM105.Add(registroM105);
                }
                else
                {
                    registroM105.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;
                    registroM105.ParcelaValorTotalBaseCalculo = decimal.Zero;
                    registroM105.ValorTotalBaseCalculoCredito = registroM105.ValorTotalBaseCalculo - registroM105.ParcelaValorTotalBaseCalculo;
                    registroM105.ValorBaseCalculoCredito = decimal.Zero;
                    registroM105.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registroM105.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                }
            }
        }

        /// <summary>
        /// Rolls the M105 lines into M100 credits. Groups share CST, base code, credit type and
        /// both rates, and the groups then merge into one M100 per credit type and rate, so several
        /// CSTs or base codes can feed one M100.
        /// </summary>
        private void CalcularTotalM100(List<PisCofinsM105> registrosM105)
        {
            var registrosM105Agrupados = registrosM105.GroupBy(c => new
            {
                    c.CstPis,
                    c.CodigoBaseCalculoCredito,
                    c.TipoCredito,
                    c.AliqPis,
                    c.AliqPisQuant
            });

            var registrosM100 = new List<PisCofinsM100>();

            foreach (var registroM105Agrupado in registrosM105Agrupados)
            {
                var tipoCredito = registroM105Agrupado.Key.TipoCredito.ToString();
                if (tipoCredito == string.Empty)
                    tipoCredito = registroM105Agrupado.First().TipoCredito.ToString();
                // Quantity mode is decided by whether the group's first line has a positive unit
                // rate.
                var aliqQuant = registroM105Agrupado.First().AliqPisQuant > decimal.Zero;

                // The lookup compares the unit rate in quantity mode and the percentage otherwise.
                var registroM100 = registrosM100.Where(c => c.TipoCredito == tipoCredito
                                                       && (aliqQuant ? c.ValorAliquota == registroM105Agrupado.Key.AliqPisQuant : c.PercentualAliquota == registroM105Agrupado.Key.AliqPis))
                                             .FirstOrDefault();

                if (registroM100 == null)
                {
                    registroM100 = DBTaxOne.CreateObject<PisCofinsM100>();
                    registroM100.DocDate = _storeContrib.DataFinal;
                    registroM100.EntidadeId = _storeContrib.EntidadeId;
                    registroM100.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                    registroM100.TipoCredito = tipoCredito;
                    registroM100.IndicadorCreditoOriundo = 0;
                    // Sums ValorBaseCalculoCredito, i.e. the base after removing the cumulative
                    // parcela and applying the revenue split.
                    registroM100.ValorBaseCalculo = registroM105Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    registroM100.PercentualAliquota = aliqQuant ? decimal.Zero : registroM105Agrupado.Key.AliqPis;
                    registroM100.QuantidadeBaseCalculo = registroM105Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    registroM100.ValorAliquota = aliqQuant ? registroM105Agrupado.First().AliqPisQuant : decimal.Zero;
                    // Credit = quantity × unit rate, or base × percentage ÷ 100, rounded to cents;
                    // e.g. 10000 at 1.65 gives 165.00.
                    registroM100.ValorCreditoApurado = aliqQuant ? Math.Round(registroM100.QuantidadeBaseCalculo * registroM100.ValorAliquota, 2)
                                                                 : Math.Round(registroM100.ValorBaseCalculo * (registroM100.PercentualAliquota / 100), 2);
                    // Adjustments, deferral, amount used and balance start at zero; the credit
                    // service and AtualizarCreditoDiferidoM100 fill them in later.
                    registroM100.ValorAjusteAcrescimo = decimal.Zero;
                    registroM100.ValorAjusteReducao = decimal.Zero;
                    registroM100.ValorCreditoDiferido = decimal.Zero;
                    registroM100.ValorCreditoDisponivel = registroM100.ValorCreditoApurado;
                    registroM100.IndicadorCreditoDisponivel = _utilizarCreditoTotal;
                    registroM100.ValorCreditoDescontado = decimal.Zero;
                    registroM100.SaldoCreditos = decimal.Zero;

                    foreach (var registroM105 in registroM105Agrupado)
                    {
                        // The M105 lines are kept under their M100 so each credit keeps its
                        // detail.
                        registroM100.RegistrosM105.Add(registroM105);
                    }

                    registrosM100.Add(registroM100);
                }
                else
                {
                    // Merging recomputes the credit from the summed base instead of adding rounded
                    // credits: bases of 100.30 and 100.30 at 1.65 give round(200.60 × 0.0165) =
                    // 3.31, not 1.65 + 1.65 = 3.30.
                    registroM100.ValorBaseCalculo += registroM105Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    registroM100.QuantidadeBaseCalculo += registroM105Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    registroM100.ValorCreditoApurado = aliqQuant ? Math.Round(registroM100.QuantidadeBaseCalculo * registroM100.ValorAliquota, 2)
                        : Math.Round(registroM100.ValorBaseCalculo * (registroM100.PercentualAliquota / 100), 2);
                    registroM100.ValorCreditoDisponivel = registroM100.ValorCreditoApurado;
                    registroM100.ValorCreditoDescontado = decimal.Zero;
                    registroM100.SaldoCreditos = decimal.Zero;
                    foreach (var registroM105 in registroM105Agrupado)
                    {
                        registroM100.RegistrosM105.Add(registroM105);
                    }
                }
            }

            // Generated M100 records from earlier runs are dropped and manual ones kept, so
            // running the pass again does not duplicate lines.
            _storeContrib.M100Records.RemoveAll(x => !x.GeradosManualmente);

            if (registrosM100.Any()) _storeContrib.M100Records.AddRange(registrosM100);
        }

        private void DefinirAjustesCreditoPIS()
        {
            // Thin wrapper over the credit service built in the constructor.
            _calcularCreditosServico.DefinirAjustesCreditoPIS();
        }

        private void CalcularCreditoPIS()
        {
            _calcularCreditosServico.CalcularCreditoPIS();
        }

        /// <summary>
        /// Called only from ApurarCreditoEntradas, after its cumulative check. It follows the same
        /// order as the PIS entry pass, using M505, M500 and M610.
        /// </summary>
        private void ApurarCOFINSEntradas(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            var registrosM505 = new List<PisCofinsM505>();
            ApurarRegistrosCofinsEntradas(BaseApuracaoEntradas, registrosM505);
            CalcularTotalM500(registrosM505);
            DefinirAjustesCreditoCOFINS();

            // Deferred COFINS credits come from the M630 lists under the stored M610 lines.
            if (_storeContrib.M600Records.Any())
                AtualizarCreditoDiferidoM500(_storeContrib.M500Records, _storeContrib.M600Records.First().M610List);

            CalcularCreditoCOFINS();
        }

        private void ApurarRegistrosCofinsEntradas(ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas, List<PisCofinsM505> registrosM505)
        {
            var baseCalculo = ((BaseCalculoCredito)DBTaxOne.CreateObject<BaseCalculoCredito>()).GetData().AsEnumerable().Select(c => new BaseCalculo
            {
                Id = c.Field<int>("ID"),
                Descricao = c.Field<string>("Description"),
            }).ToList();

            foreach (var baseApuracaoEntrada in BaseApuracaoEntradas)
            {
                // Same routing as the PIS entry pass, but decided by the COFINS CST, which can
                // differ from the PIS CST of the same row.
                if (CstsEntradas.Contains(baseApuracaoEntrada.Value.CSTCOFINS))
                {
                    if (CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTCOFINS) &&
                        _storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
                    {
                        DefinirRegistroM505VariasReceitas(baseApuracaoEntrada, registrosM505, baseCalculo);
                    }
                    else
                    {
                        DefinirRegistroM505UnicaReceita(baseApuracaoEntrada, registrosM505, baseCalculo);
                    }
                }
                else
                {
                    if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Direta)
                    {
                        DefinirRegistroM505VariasReceitasSemCredito(baseApuracaoEntrada, registrosM505, baseCalculo);
                    }
                }
            }
        }

        /// <summary>
        /// COFINS single-revenue builder using the configuration's first base code and credit type;
        /// it matches on base code, type, CST and percentage.
        /// </summary>
        private void DefinirRegistroM505UnicaReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            string codigoNatureza = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito();

            var registroM505 = registrosM505
                .Where(c => 
                    c.CodigoBaseCalculoCredito == codigoNatureza
                    && c.TipoCredito == naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito()
                    && baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins
                    && c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS)
                .FirstOrDefault();

            baseApuracaoEntrada.Value.TipoCreditoId = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
            baseApuracaoEntrada.Value.BaseCalculoCreditoId = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>();

            if (registroM505 == null)
            {
                registroM505 = DBTaxOne.CreateObject<PisCofinsM505>();
                registroM505.DocDate = _storeContrib.DataFinal;
                registroM505.EntidadeId = _storeContrib.EntidadeId;
                registroM505.CodigoBaseCalculoCredito = codigoNatureza;
                registroM505.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                registroM505.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;
                // Only apportioned rows feed BaseCalculoCOFINS, the amount whose cumulative share
                // ObterParcelaValorTotalBaseCalculo removes.
                registroM505.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BaseCOFINS;
                registroM505.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM505.BaseCalculoCOFINS);
                registroM505.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BaseCOFINS - registroM505.ParcelaValorTotalBaseCalculo;
                registroM505.ValorBaseCalculoCredito = registroM505.ValorTotalBaseCalculoCredito;
                registroM505.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                registroM505.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                try
                {
                    registroM505.DescricaoCredito = baseCalculo.Where(c => c.Id == naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>()).First().Descricao;
                }
                catch (Exception) { }
                registroM505.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                registroM505.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                registroM505.TipoCredito = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
                registrosM505.Add(registroM505);
            }
            else
            {
                // On an existing line the parcela is recomputed from the accumulated apportioned
                // base and subtracted from the accumulated total.
                registroM505.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BaseCOFINS;
                registroM505.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;
                registroM505.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM505.BaseCalculoCOFINS);
                registroM505.ValorTotalBaseCalculoCredito = registroM505.ValorTotalBaseCalculo - registroM505.ParcelaValorTotalBaseCalculo;
                registroM505.ValorBaseCalculoCredito = registroM505.ValorTotalBaseCalculoCredito;
                registroM505.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                registroM505.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
            }
        }

        /// <summary>
        /// Falls back to the single-revenue builder when no credit types are configured; otherwise
        /// uses the M505 overload of the multi-revenue builder.
        /// </summary>
        private void DefinirRegistroM505VariasReceitas(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            
            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM505UnicaReceita(baseApuracaoEntrada, registrosM505, baseCalculo);
                return;
            }

            GerarRegistro105ComVariosTiposDeReceita(baseApuracaoEntrada, registrosM505, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// M505 overload, chosen by the list type: each configured type gets the row's full base
        /// and its revenue-share credit base.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo, NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (var tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                string codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                // Requires an equal percentage rate, and also an equal unit rate when the
                // percentage is zero.
                var registroM505 = registrosM505.Where(c =>
                                                    c.CodigoBaseCalculoCredito == codigoNatureza
                                                    && c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId
                                                    && baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins
                                                    && c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS
                                                    && (baseApuracaoEntrada.Value.AliqCOFINS == decimal.Zero
                                                        ? c.AliqCofinsQuant == baseApuracaoEntrada.Value.AliqCofinsValor
                                                        : c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS))
                                                .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registroM505 == null)
                {
                    registroM505 = DBTaxOne.CreateObject<PisCofinsM505>();
                    registroM505.DocDate = _storeContrib.DataFinal;
                    registroM505.EntidadeId = _storeContrib.EntidadeId;
                    registroM505.CodigoBaseCalculoCredito = codigoNatureza;
                    registroM505.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                    registroM505.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM505.BaseCalculoCOFINS);
                    registroM505.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BaseCOFINS - registroM505.ParcelaValorTotalBaseCalculo;
                    // The share is taken from the credit base left after removing the cumulative
                    // parcela.
                    registroM505.ValorBaseCalculoCredito = ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId, baseApuracaoEntrada.Value.CSTCOFINS, registroM505.ValorTotalBaseCalculoCredito);
                    registroM505.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registroM505.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    try
                    {
                        registroM505.DescricaoCredito = baseCalculo.Where(c => c.Id == naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>()).First().Descricao;
                    }
                    catch (Exception) { }
                    registroM505.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                    registroM505.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                    registroM505.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM505.Add(registroM505);
                }
                else
                {
                    registroM505.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo ? decimal.Zero : baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.ParcelaValorTotalBaseCalculo = ObterParcelaValorTotalBaseCalculo(registroM505.BaseCalculoCOFINS);
                    registroM505.ValorTotalBaseCalculoCredito = registroM505.ValorTotalBaseCalculo - registroM505.ParcelaValorTotalBaseCalculo;
                    registroM505.ValorBaseCalculoCredito = ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId, baseApuracaoEntrada.Value.CSTCOFINS, registroM505.ValorTotalBaseCalculoCredito);
                    registroM505.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registroM505.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                }
            }
        }

        /// <summary>
        /// COFINS zero-credit path under direct apportionment. No-credit CSTs are skipped, and
        /// without configured types the single-revenue builder is used.
        /// </summary>
        private void DefinirRegistroM505VariasReceitasSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            if (CSTsSemCreditos.Contains(baseApuracaoEntrada.Value.CSTCOFINS)) return;

            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            
            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM505UnicaReceita(baseApuracaoEntrada, registrosM505, baseCalculo);
                return;
            }

            GerarRegistro505ComVariosTiposDeReceitaSemCredito(baseApuracaoEntrada, registrosM505, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// One M505 per configured type, carrying totals and quantities with a zero parcela and a
        /// zero credit base.
        /// </summary>
        private void GerarRegistro505ComVariosTiposDeReceitaSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada, List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo, NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (var tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                string codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                var registroM505 = registrosM505.Where(c =>
                                                    c.CodigoBaseCalculoCredito == codigoNatureza
                                                    && c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId
                                                    && baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins
                                                    && c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS)
                                                .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registroM505 == null)
                {
                    registroM505 = DBTaxOne.CreateObject<PisCofinsM505>();
                    registroM505.DocDate = _storeContrib.DataFinal;
                    registroM505.EntidadeId = _storeContrib.EntidadeId;
                    registroM505.CodigoBaseCalculoCredito = codigoNatureza;
                    registroM505.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                    registroM505.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.ParcelaValorTotalBaseCalculo = decimal.Zero;
                    registroM505.ValorTotalBaseCalculoCredito = baseApuracaoEntrada.Value.BaseCOFINS - registroM505.ParcelaValorTotalBaseCalculo;
                    registroM505.ValorBaseCalculoCredito = decimal.Zero;
                    registroM505.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registroM505.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    try
                    {
                        registroM505.DescricaoCredito = baseCalculo.Where(c => c.Id == naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito().To<int>()).First().Descricao;
                    }
                    catch (Exception) { }
                    registroM505.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                    registroM505.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                    registroM505.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM505.Add(registroM505);
                }
                else
                {
                    registroM505.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;
                    registroM505.ParcelaValorTotalBaseCalculo = decimal.Zero;
                    registroM505.ValorTotalBaseCalculoCredito = registroM505.ValorTotalBaseCalculo - registroM505.ParcelaValorTotalBaseCalculo;
                    registroM505.ValorBaseCalculoCredito = decimal.Zero;
                    registroM505.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registroM505.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                }
            }
        }

        /// <summary>
        /// Rolls M505 lines into M500 credits, grouped like M100: by CST, base code, rate, credit
        /// type and unit rate, then merged per credit type and rate.
        /// </summary>
        private void CalcularTotalM500(List<PisCofinsM505> registrosM505)
        {
            var registrosM505Agrupados = registrosM505.GroupBy(c => new
            {
                                                            c.CstCofins,
                                                            c.CodigoBaseCalculoCredito,
                                                            AliqCOFINS = c.AliqCofins,
                                                            c.TipoCredito,
                                                            c.AliqCofinsQuant
            });

            var registrosM500 = new List<PisCofinsM500>();

            foreach (var registroM505Agrupado in registrosM505Agrupados)
            {
                var tipoCredito = registroM505Agrupado.Key.TipoCredito.ToString();
                if (tipoCredito == string.Empty)
                    tipoCredito = registroM505Agrupado.First().TipoCredito.ToString();
                var aliqQuant = registroM505Agrupado.First().AliqCofinsQuant > decimal.Zero;

                // Requires an equal type and percentage, and compares the unit rate too in
                // quantity mode; a quantity-based M500 stores a zero percentage.
                var registroM500 = registrosM500.Where(c => c.TipoCredito == tipoCredito
                                                       && c.PercentualAliquota == registroM505Agrupado.Key.AliqCOFINS
                                                       && (aliqQuant ? c.ValorAliquota == registroM505Agrupado.Key.AliqCofinsQuant : c.PercentualAliquota == registroM505Agrupado.Key.AliqCOFINS))
                                                       .FirstOrDefault();

                if (registroM500 == null)
                {
                    registroM500 = DBTaxOne.CreateObject<PisCofinsM500>();
                    registroM500.DocDate = _storeContrib.DataFinal;
                    registroM500.EntidadeId = _storeContrib.EntidadeId;
                    registroM500.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                    registroM500.TipoCredito = tipoCredito;
                    registroM500.IndicadorCreditoOriundo = 0;
                    registroM500.ValorBaseCalculo = registroM505Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    registroM500.PercentualAliquota = aliqQuant ? decimal.Zero : registroM505Agrupado.Key.AliqCOFINS;
                    registroM500.QuantidadeBaseCalculo = registroM505Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    registroM500.ValorAliquota = aliqQuant ? registroM505Agrupado.First().AliqCofinsQuant : decimal.Zero;
                    // Credit = quantity × unit rate or base × percentage ÷ 100, rounded; e.g.
                    // 10000 at 7.6 gives 760.00.
                    registroM500.ValorCreditoApurado = aliqQuant ? Math.Round(registroM500.QuantidadeBaseCalculo * registroM500.ValorAliquota, 2)
                                                                 : Math.Round(registroM500.ValorBaseCalculo * (registroM500.PercentualAliquota / 100), 2);
                    registroM500.ValorAjusteAcrescimo = decimal.Zero;
                    registroM500.ValorAjusteReducao = decimal.Zero;
                    registroM500.ValorCreditoDiferido = decimal.Zero;
                    registroM500.ValorCreditoDisponivel = registroM500.ValorCreditoApurado;
                    registroM500.IndicadorCreditoDisponivel = _utilizarCreditoTotal;
                    registroM500.ValorCreditoDescontado = decimal.Zero;
                    registroM500.SaldoCreditos = decimal.Zero;
                    
                    foreach (var registroM505 in registroM505Agrupado)
                    {
                        registroM500.RegistrosM505.Add(registroM505);
                    }

                    registrosM500.Add(registroM500);
                }
                else
                {
                    registroM500.ValorBaseCalculo += registroM505Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    registroM500.QuantidadeBaseCalculo += registroM505Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    // Recomputed from the accumulated base, so rounding happens once on the total
                    // rather than per group.
                    registroM500.ValorCreditoApurado = aliqQuant ? Math.Round(registroM500.QuantidadeBaseCalculo * registroM500.ValorAliquota, 2)
                                                                 : Math.Round(registroM500.ValorBaseCalculo * (registroM500.PercentualAliquota / 100), 2);
                    registroM500.ValorCreditoDisponivel = registroM500.ValorCreditoApurado;
                    registroM500.ValorCreditoDescontado = decimal.Zero;
                    registroM500.SaldoCreditos = decimal.Zero;
                    foreach (var registroM505 in registroM505Agrupado)
                    {
                        registroM500.RegistrosM505.Add(registroM505);
                    }
                }
            }

            // Drops generated M500 records and keeps manual ones before adding this run's results.
            _storeContrib.M500Records.RemoveAll(x => !x.GeradosManualmente);

            if (registrosM500.Any()) _storeContrib.M500Records.AddRange(registrosM500);
        }

        private void DefinirAjustesCreditoCOFINS()
        {
            _calcularCreditosServico.DefinirAjustesCreditoCOFINS();
        }

        private void CalcularCreditoCOFINS()
        {
            _calcularCreditosServico.CalcularCreditoCOFINS();
        }

        /// <summary>
        /// Direct apportionment takes the direct CST list; proportional and any other value take
        /// the proportional list.
        /// </summary>
        private void DefinirCstEntradas()
        {

            switch (_storeContrib.IndicadorApropriacaoCredito)
            {
                case ApropriacaoCreditoEnum.Direta:
                    {
                        CstsEntradas = CstEntradaApropriacaoDireta;
                        break;
                    }
                case ApropriacaoCreditoEnum.Proporcional:
                    {
                        CstsEntradas = CstEntradaApropriacaoProporcional;
                        break;
                    }
                default:
                    {
                        CstsEntradas = CstEntradaApropriacaoProporcional;
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies the store's M215/M615 base adjustments to the non-cumulative basic-rate lines
        /// and recalculates both assessments.
        /// </summary>
        private void AdicionarAjustesCosit13()
        {
            if (_storeContrib.PisCofinsSetting.Cosit13)
            {
                // The null-conditional operator yields null when there is no M200, and the same
                // holds for M600 below.
                var M210 = _storeContrib.M200Records.FirstOrDefault()?.M210List
                            .Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica)
                            .FirstOrDefault();

                var M610 = _storeContrib.M600Records.FirstOrDefault()?.M610List
                            .Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica)
                            .FirstOrDefault();

                if (M210 != null && M610 != null)
                {
                    // The store's lists replace the existing M215/M615 lists by reference, so
                    // every adjustment in them lands on this one M210 and this one M610.
                    M210.M215List = _storeContrib.M215Records;
                    M610.M615List = _storeContrib.M615Records;

                    RecalcularApuracaoPisCofins(
                        _storeContrib.PisCofinsSetting,
                        _storeContrib.M200Records,
                        _storeContrib.M600Records,
                        _storeContrib.M100Records,
                        _storeContrib.M500Records,
                        _storeContrib.ControleCreditosPis1100,
                        _storeContrib.ControleCreditosCofins1500
                    );
                }
            }
        }

        #endregion

        #region CálculosPorBlocoI

        /// <summary>
        /// Recomputes each M210/M610 from its adjustment children, then the M200/M600 totals. Only
        /// the first M200 and the first M600 are used, and either side is skipped when its list is
        /// empty. Exceptions reach the caller.
        /// </summary>
        public void RecalcularApuracaoPisCofins(PisCofinsSetting pisCofinsSetting, List<PisCofinsM200> registrosM200, List<PisCofinsM600> registrosM600, List<PisCofinsM100> registrosM100, List<PisCofinsM500> registrosM500, List<PisCofins1100> registros1100, List<PisCofins1500> registros1500)
        {
            try
            {
                if (registrosM200.Any())
                {
                    RecalcularApuracaoPis(pisCofinsSetting, registrosM200.First(), registrosM100, registros1100);
                }

                if (registrosM600.Any())
                {
                    RecalcularApuracaoCofins(pisCofinsSetting, registrosM600.First(), registrosM500, registros1500);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Adiciona registros M210 e M610 baseados no Bloco I
        /// </summary>
        public void AdicionarRegistrosPorBlocoI()
        {
            // Ensures there is an M200 and an M600 to append to, even when no regular lines were
            // produced.
            AdicionarRegistroM200M600VazioCasoNecessario();

            var M200 = _storeContrib.M200Records.FirstOrDefault();
            var M600 = _storeContrib.M600Records.FirstOrDefault();

            // Both methods append to the objects already held in the store, so the store sees the
            // new lines without any reassignment.
            SalvarRegistrosM200PorBlocoI(ref M200, _storeContrib.I100Records);
            SalvarRegistrosM600PorBlocoI(ref M600, _storeContrib.I100Records);
        }

        private void AdicionarRegistroM200M600VazioCasoNecessario()
        {
            if (!_storeContrib.M200Records.Any())
            {
                var m200 = DBTaxOne.CreateObject<PisCofinsM200>();
                m200.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                m200.DocDate = _storeContrib.PisCofinsSetting.DataInicial;
                m200.EntidadeId = _storeContrib.PisCofinsSetting.EntidadeId;
                _storeContrib.M200Records.Add(m200);
            }

            if (!_storeContrib.M600Records.Any())
            {
                var m600 = DBTaxOne.CreateObject<PisCofinsM600>();
                m600.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                m600.DocDate = _storeContrib.PisCofinsSetting.DataInicial;
                m600.EntidadeId = _storeContrib.PisCofinsSetting.EntidadeId;
                _storeContrib.M600Records.Add(m600);
            }
        }

        /// <summary>
        /// Builds one M210 per I100 record and appends them to the M200; lines already in it stay.
        /// </summary>
        private void SalvarRegistrosM200PorBlocoI(ref PisCofinsM200 registroM200, List<PisCofinsI100> registrosI100)
        {
            var m210List = new List<PisCofinsM210>();

            foreach (var pisCofinsI100 in registrosI100)
            {
                var m210 = DBTaxOne.CreateObject<PisCofinsM210>();
                m210.EntidadeId = pisCofinsI100.EntidadeId;
                m210.ValorBaseCalculoContribuicao = pisCofinsI100.ValorBasePisPasep;
                m210.AliqPis = pisCofinsI100.AliqPisPasep;
                m210.ValorTotalContribPeriodo = pisCofinsI100.ValorPisPasep;
                m210.DocDate = pisCofinsI100.DataMovimento;
                m210.ValorReceitaBruta = pisCofinsI100.ValorTotalFaturamento;
                // The contribution code is derived from the PIS rate alone; rates that are not
                // mapped get code 0.
                m210.CodigoContribSocial = ObterCodigoContribSocialPor(pisCofinsI100.AliqPisPasep);

                // Contribution = base × rate ÷ 100, rounded; e.g. 10000 at 0.65 gives 65.00.
                // ValorTotalContribPeriodo keeps the I100 amount as given.
                m210.ValorTotalContribuicao = Math.Round(m210.ValorBaseCalculoContribuicao * (m210.AliqPis / 100), 2);

                m210List.Add(m210);
            }

            // Adjustments run on the new lines before they are appended and summed.
            DefinirAjustesPIS(m210List);
            registroM200.M210List.AddRange(m210List);
            // The cumulative total is set to the sum over the new lines only, whatever their code,
            // and replaces any earlier cumulative total. The amounts to pay are then recomputed
            // with the M200's current retentions and deductions.
            registroM200.ValorTotalContribCumulativaPeriodo = m210List.Sum(c => c.ValorTotalContribPeriodo);
            registroM200.ValorContribCumulativaRecolherPagar = registroM200.ValorTotalContribCumulativaPeriodo - registroM200.ValorRetidoFontePeriodoCumulativo - registroM200.ValorOutrasDeducoesCumulativo;
            registroM200.ValorTotalContribRecolherPagar = registroM200.ValorContribNaoCumulativaRecolherPagar + registroM200.ValorContribCumulativaRecolherPagar;
        }

        /// <summary>
        /// Maps a rate to a contribution code by exact value: 0.65 or 3.00 give the cumulative
        /// basic-rate code, 1.65 or 7.6 the non-cumulative one, and anything else 0. decimal.Equals
        /// ignores scale, so 7.60 matches 7.6.
        /// </summary>
        private int ObterCodigoContribSocialPor(decimal aliq)
        {
            if (aliq.Equals(0.65m) || aliq.Equals(3.00m))
            {
                return Consts.ContribuicaoCumulativaApuradaAliquotaBasica;
            }
            if (aliq.Equals(1.65m) || aliq.Equals(7.6m))
            {
                return Consts.ContribuicaoNaoCumulativaAliquotaBasica;
            }

            return 0;
        }

        private void SalvarRegistrosM600PorBlocoI(ref PisCofinsM600 registroM600, List<PisCofinsI100> registrosI100)
        {
            var m610List = new List<PisCofinsM610>();

            foreach (var pisCofinsI100 in registrosI100)
            {
                var m610 = DBTaxOne.CreateObject<PisCofinsM610>();
                m610.EntidadeId = pisCofinsI100.EntidadeId;
                m610.ValorBaseCalculoContribuicao = pisCofinsI100.ValorBaseCofins;
                m610.AliqCofins = pisCofinsI100.AliqCofins;
                m610.ValorTotalContribPeriodo = pisCofinsI100.ValorCofins;
                m610.DocDate = pisCofinsI100.DataMovimento;
                m610.ValorReceitaBruta = pisCofinsI100.ValorTotalFaturamento;
                m610.CodigoContribSocial = ObterCodigoContribSocialPor(pisCofinsI100.AliqCofins);
                m610.ValorTotalContribuicao = Math.Round(m610.ValorBaseCalculoContribuicao * (m610.AliqCofins / 100), 2);

                m610List.Add(m610);
            }

            DefinirAjustesCOFINS(m610List);
            registroM600.M610List.AddRange(m610List);
            registroM600.ValorTotalContribCumulativaPeriodo = m610List.Sum(c => c.ValorTotalContribPeriodo);
            registroM600.ValorContribCumulativaRecolherPagar = registroM600.ValorTotalContribCumulativaPeriodo - registroM600.ValorRetidoFontePeriodoCumulativo - registroM600.ValorOutrasDeducoesCumulativo;
            registroM600.ValorTotalContribRecolherPagar = registroM600.ValorContribNaoCumulativaRecolherPagar + registroM600.ValorContribCumulativaRecolherPagar;
        }

        /// <summary>
        /// Rebuilds every M210 from its children and then recalculates the given M200 in place
        /// through CalcularM200.
        /// </summary>
        private void RecalcularApuracaoPis(PisCofinsSetting pisCofinsSetting, PisCofinsM200 registrosM200, List<PisCofinsM100> registrosM100, List<PisCofins1100> registros1100)
        {
            foreach (var m210 in registrosM200.M210List)
            {
                m210.ValorAjusteAcrescimoBaseContribuicao = m210.M215List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                m210.ValorAjusteReducaoBaseContribuicao = m210.M215List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);
                m210.ValorBaseCalculoContribuicaoAjustada = m210.ValorBaseCalculoContribuicao + m210.ValorAjusteAcrescimoBaseContribuicao - m210.ValorAjusteReducaoBaseContribuicao;
                // Unlike the first pass, the contribution is not rounded here; a zero percentage
                // falls back to quantity × unit rate.
                m210.ValorTotalContribuicao = m210.AliqPis > decimal.Zero ? m210.ValorBaseCalculoContribuicaoAjustada * (m210.AliqPis / 100) : m210.BasePisQuantidade * m210.AliqPisQuantidade;
                m210.ValorAjusteAcrescimo = m210.M220List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                m210.ValorAjusteReducao = m210.M220List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);
                m210.ValorContribDiferirPeriodo = m210.M230List.Sum(c => c.ValorContribDiferida);
                // Worked example: base 1000 with M215 +100 and −50 gives 1050; at 1.65 the
                // contribution is 17.325; M220 +2 and M230 5 then give a period total of 14.325.
                m210.ValorTotalContribPeriodo = m210.ValorTotalContribuicao + m210.ValorAjusteAcrescimo - m210.ValorAjusteReducao - m210.ValorContribDiferirPeriodo;
            }

            CalcularM200(registrosM200.M210List, registrosM100, pisCofinsSetting, registros1100, registrosM200);
        }

        /// <summary>
        /// Spreads the deferred credits recorded in the M230 children of all M210 lines over the
        /// M100 records, matched by credit type text.
        /// </summary>
        private void AtualizarCreditoDiferidoM100(List<PisCofinsM100> registrosM100, List<PisCofinsM210> registrosM210)
        {
            // GroupBy guarantees unique keys for ToDictionary; each key is a credit type code as
            // text and each value is the total deferred for that type.
            var creditosDiferidosPorTipoCredito = registrosM210
                .SelectMany(m210 => m210.M230List)
                .GroupBy(m230 => m230.CodigoTipoCredito.ToString())
                .ToDictionary(g => g.Key, g => g.Sum(m230 => m230.ValorCreditoDiferido));

            foreach (var registroM100 in registrosM100)
            {
                // Types without any M230 get zero, which overwrites any earlier deferred value.
                registroM100.ValorCreditoDiferido = creditosDiferidosPorTipoCredito.TryGetValue(registroM100.TipoCredito, out var valorCreditoDiferido) ? valorCreditoDiferido : decimal.Zero;
                // Available = calculated + increase − decrease − deferred; e.g. 165 + 10 − 5 − 20
                // = 150.
                registroM100.ValorCreditoDisponivel = registroM100.ValorCreditoApurado + registroM100.ValorAjusteAcrescimo - registroM100.ValorAjusteReducao - registroM100.ValorCreditoDiferido;
            }
        }

        /// <summary>
        /// COFINS counterpart of RecalcularApuracaoPis, using M615, M620 and M630, then
        /// CalcularM600 on the same M600.
        /// </summary>
        private void RecalcularApuracaoCofins(PisCofinsSetting pisCofinsSetting, PisCofinsM600 registroM600, List<PisCofinsM500> registrosM500, List<PisCofins1500> registros1500)
        {
            foreach (var m610 in registroM600.M610List)
            {
                m610.ValorAjusteAcrescimoBaseContribuicao = m610.M615List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                m610.ValorAjusteReducaoBaseContribuicao = m610.M615List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);
                m610.ValorBaseCalculoContribuicaoAjustada = m610.ValorBaseCalculoContribuicao + m610.ValorAjusteAcrescimoBaseContribuicao - m610.ValorAjusteReducaoBaseContribuicao;
                // Not rounded; a zero COFINS percentage falls back to quantity × unit rate.
                m610.ValorTotalContribuicao = m610.AliqCofins > decimal.Zero ? m610.ValorBaseCalculoContribuicaoAjustada * (m610.AliqCofins / 100) : m610.BaseCofinsQuantidade * m610.AliqCofinsQuantidade;
                m610.ValorAjusteAcrescimo = m610.M620List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                m610.ValorAjusteReducao = m610.M620List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);
                m610.ValorContribDiferirPeriodo = m610.M630List.Sum(c => c.ValorContribDiferida);
                m610.ValorTotalContribPeriodo = m610.ValorTotalContribuicao + m610.ValorAjusteAcrescimo - m610.ValorAjusteReducao - m610.ValorContribDiferirPeriodo;
            }

            CalcularM600(registroM600.M610List, registrosM500, pisCofinsSetting, registros1500, registroM600);
        }

        /// <summary>
        /// Spreads the M630 deferred credits over the M500 records by credit type text; types
        /// without any M630 get zero.
        /// </summary>
        private void AtualizarCreditoDiferidoM500(List<PisCofinsM500> registrosM500, List<PisCofinsM610> registrosM610)
        {
            var creditosDiferidosPorTipoCredito = registrosM610
                .SelectMany(m610 => m610.M630List)
                .GroupBy(m630 => m630.CodigoTipoCredito.ToString())
                .ToDictionary(g => g.Key, g => g.Sum(m630 => m630.ValorCreditoDiferido));

            foreach (var registroM500 in registrosM500)
            {
                registroM500.ValorCreditoDiferido = creditosDiferidosPorTipoCredito.TryGetValue(registroM500.TipoCredito, out var valorCreditoDiferido) ? valorCreditoDiferido : decimal.Zero; ;
                registroM500.ValorCreditoDisponivel = registroM500.ValorCreditoApurado + registroM500.ValorAjusteAcrescimo - registroM500.ValorAjusteReducao - registroM500.ValorCreditoDiferido;
            }
        }

        /// <summary>
        /// Returns the non-cumulative and cumulative retentions, letting the caller's delegate pick
        /// the PIS or the COFINS service.
        /// </summary>
        private (decimal valorRetencaoNaoCumulativo, decimal valorRetencaoCumulativo) CalcularValoresRetencao(
    decimal valorContribNaoCumulativa,
    decimal valorContribCumulativa,
    Func<IContribStore, decimal, NaturezaReceitaEnum, decimal> obterValorRetencao)
        {
            // Only the first F600 record's nature counts. With no F600 records it is null, neither
            // exclusion below applies, and both retentions are requested.
            var naturezaReceitaEnum = _storeContrib.F600Records.FirstOrDefault()?.NaturezaReceitaEnum;
            var indicadorTributaria = _storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo;

            // Under the mixed regime, a cumulative first F600 zeroes the non-cumulative retention,
            // and a non-cumulative one zeroes the cumulative retention below. In the other regimes
            // both retentions are always requested.
            var valorRetencaoNaoCumulativo = naturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaCumulativa && indicadorTributaria
                ? decimal.Zero
                : obterValorRetencao(_storeContrib, valorContribNaoCumulativa, NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa);

            var valorRetencaoCumulativo = naturezaReceitaEnum == NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa && indicadorTributaria
                ? decimal.Zero
                : obterValorRetencao(_storeContrib, valorContribCumulativa, NaturezaReceitaEnum.ReceitaNaturezaCumulativa);

            return (valorRetencaoNaoCumulativo, valorRetencaoCumulativo);
        }

        /// <summary>
        /// Sums F700 deductions into non-cumulative and cumulative buckets, with the delegate
        /// choosing the PIS or the COFINS value of each record.
        /// </summary>
        private (decimal outrasDeducoesConformeF700Devida, decimal outrasDeducoesConformeF700TotalCumulativa) CalcularValorOutrasConformeF700(
    Func<PisCofinsF700, decimal> selecionarValor)
        {
            var indicadorTributaria = _storeContrib.IndicadorIncidenciaTributaria;
            decimal outrasDeducoesConformeF700Devida = 0, outrasDeducoesConformeF700TotalCumulativa = 0;

            foreach (var record in _storeContrib.F700Records)
            {
                var valor = selecionarValor(record);

                // Records with any other indicator value add nothing.
                switch (record.IndicadorNatureza700Enum)
                {
                    case IndicadorNaturezaF700Enum.DeducaoNaturezaNaoCumulativa:
                        // Non-cumulative deductions count only in the non-cumulative or mixed
                        // regime; e.g. under Cumulativo an F700 of 30 with this indicator is
                        // ignored.
                        if (indicadorTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                            indicadorTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo)
                        {
                            outrasDeducoesConformeF700Devida += valor;
                        }
                        break;

                    case IndicadorNaturezaF700Enum.DeducaoNaturezaCumulativa:
                        // Cumulative deductions count only in the cumulative or mixed regime.
                        if (indicadorTributaria == IncidenciaTributariaEnum.Cumulativo ||
                            indicadorTributaria == IncidenciaTributariaEnum.NaoCumulativoECumulativo)
                        {
                            outrasDeducoesConformeF700TotalCumulativa += valor;
                        }
                        break;
                }
            }

            return (outrasDeducoesConformeF700Devida, outrasDeducoesConformeF700TotalCumulativa);
        }

        #endregion
    }
}
