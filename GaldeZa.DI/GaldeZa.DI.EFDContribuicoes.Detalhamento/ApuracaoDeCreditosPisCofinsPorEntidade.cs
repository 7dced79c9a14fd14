/*
 * Computes the non-cumulative PIS and COFINS input credits of one entity from a dictionary of
 * purchase-entry bases. Each entry is routed by its CST and the store's credit-appropriation mode
 * into detail records: M105 for PIS and M505 for COFINS. Entries with the same base-calculation
 * code, credit type, CST and rate accumulate into one detail record. The detail records are then
 * grouped into summary records (M100, M500), whose credit values the two getters sum.
 * ApurarImposto drives the run: it returns at once under cumulative incidence, fills the shared
 * static CST list, then runs PIS and then COFINS. Both passes tag each input entry with the credit
 * type and base-calculation id taken from the nature/credit-type configuration.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.Repository;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Detalhamento
{
    public class ApuracaoDeCreditosPisCofinsPorEntidade
    {
        /// <summary>
        /// Source of the period end date, entity id, PIS/COFINS setting, appropriation mode and the
        /// revenue totals that drive every proportional split below.
        /// </summary>
        readonly IContribStore _storeContrib;
        /// <summary>
        /// Resolves the nature/credit-type configuration for each entry; one repository is created
        /// per instance of this class.
        /// </summary>
        private readonly NaturezaTipoCreditoConfigRepositorio _naturezaTipoCreditoConfigRepositorio = new NaturezaTipoCreditoConfigRepositorio();
        private const string _utilizarCreditoTotal = "0";
        /// <summary>
        /// Credit-type prefixes: a credit type id is classified by the first character of its
        /// decimal string, so 101 counts as taxed domestic market, 201 as non-taxed domestic market
        /// and 301 as export.
        /// </summary>
        private const string _tipoTributadoMercadoInterno = "1";
        private const string _tipoNaoTributadoMercadoInterno = "2";
        private const string _tipoExportacao = "3";

        public static readonly string[] CstPisCofins = { "01", "02", "03", "05" };
        public static readonly int[] CodContribuicaoUnidadeMedidaProduto = { 03, 53, 32 };

        /// <summary>
        /// Static, so one value is shared by every instance. DefinirCstEntradas overwrites it on
        /// each run. While it is empty, no entry matches the credit branch of either routing loop.
        /// </summary>
        public static string[] CstsEntradas = Array.Empty<string>();

        /// <summary>
        /// CSTs that earn credit under direct appropriation. These are the single-revenue codes, so
        /// in direct mode every matching entry takes the single-revenue path.
        /// </summary>
        public static readonly string[] CstEntradaApropriacaoDireta = {
            "50", "51", "52", "60", "61", "62"
        };

        /// <summary>
        /// CSTs that earn credit under proportional appropriation. This list adds the mixed-revenue
        /// codes 53–56 and 63–66, which are split by revenue share.
        /// </summary>
        public static readonly string[] CstEntradaApropriacaoProporcional = {
            "50", "51", "52", "53", "54", "55", "56",
            "60", "61", "62", "63", "64", "65", "66"
        };

        /// <summary>
        /// Mixed-revenue CSTs. In proportional mode their credit base is divided among the
        /// configured credit types according to the revenue mix in the store.
        /// </summary>
        private static readonly string[] CSTCreditoVinculadoMaisDeUmaReceita = {
            "53", "63", "54", "64", "55", "65", "56", "66"
        };

        /// <summary>
        /// CSTs treated as carrying no credit. The no-credit path ignores them. They also make the
        /// configuration lookup use the COFINS CST in place of the PIS one.
        /// </summary>
        private static readonly string[] CSTsSemCreditos = {
            "70", "71", "72", "73", "74", "75", "98", "99"
        };

        /// <summary>
        /// Summary records from the last PIS run. CalcularTotalM100 replaces this list on every
        /// run.
        /// </summary>
        List<PisCofinsM100> M100Records = new List<PisCofinsM100>();
        /// <summary>
        /// Summary records from the last COFINS run. CalcularTotalM500 replaces this list on every
        /// run.
        /// </summary>
        List<PisCofinsM500> M500Records = new List<PisCofinsM500>();

        /// <summary>
        /// Register codes, as strings, for which the configuration is fetched by register instead
        /// of by CST, CFOP, usage and rates.
        /// </summary>
        private static readonly string[] RegistrosComfiguracao = NaturezaTipoCreditoConstantes.RegistrosComfiguracao.Select(c => c.Key.ToString()).ToArray();

        public ApuracaoDeCreditosPisCofinsPorEntidade(IContribStore contribStore)
        {
            _storeContrib = contribStore;
        }

        #region Métodos Públicos

        /// <summary>
        /// Entry point for one run. The dictionary values are read, and their TipoCreditoId and
        /// BaseCalculoCreditoId are written during the run, so callers see those fields afterwards.
        /// </summary>
        public void ApurarImposto(
            ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            // Under cumulative incidence no credit is computed. M100Records and M500Records keep
            // whatever they held, which is empty for a fresh instance.
            if (_storeContrib.PisCofinsSetting.IncidenciaTributariaEnum ==
                IncidenciaTributariaEnum.Cumulativo)
                return;

            // This must run before the two passes, because both routing loops test entries against
            // CstsEntradas.
            DefinirCstEntradas();

            // PIS runs before COFINS. Both set the same tag fields on each entry, so the COFINS
            // pass writes them last.
            ApurarPISEntradas(BaseApuracaoEntradas);
            ApurarCOFINSEntradas(BaseApuracaoEntradas);
        }

        /// <summary>
        /// Sums the credit of the PIS summary records. The result is 0 before ApurarImposto runs,
        /// under cumulative incidence, or when no entry produced a record.
        /// </summary>
        public decimal ObterCreditosApuradosPis()
        {
            return M100Records.Sum(x => x.ValorCreditoApurado);
        }


        /// <summary>
        /// Sums the credit of the COFINS summary records, with the same zero cases as the PIS
        /// getter.
        /// </summary>
        public decimal ObterCreditosApuradosCofins()
        {
            return M500Records.Sum(x => x.ValorCreditoApurado);
        }

        #endregion

        /// <summary>
        /// Chooses the credit-bearing CST list from the appropriation mode. Any mode other than
        /// Direta, including unexpected values, falls back to the proportional list.
        /// </summary>
        private void DefinirCstEntradas()
        {
            switch (_storeContrib.IndicadorApropriacaoCredito)
            {
                case ApropriacaoCreditoEnum.Direta:
                    CstsEntradas = CstEntradaApropriacaoDireta;
                    return;
                case ApropriacaoCreditoEnum.Proporcional:
                    CstsEntradas = CstEntradaApropriacaoProporcional;
                    return;
                default:
                    CstsEntradas = CstEntradaApropriacaoProporcional;
                    return;
            }
        }

        /// <summary>
        /// Builds a fresh M105 list for this run, fills it from the entries, then collapses it into
        /// M100 summaries. The list is local, so earlier runs leave nothing behind in it.
        /// </summary>
        public void ApurarPISEntradas(
            ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            var registrosM105 = new List<PisCofinsM105>();

            ApurarRegistrosPisEntradas(
                BaseApuracaoEntradas, registrosM105);

            CalcularTotalM100(registrosM105);
        }

        private void ApurarRegistrosPisEntradas(
            ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas,
            List<PisCofinsM105> registrosM105)
        {

            // Loads the base-calculation descriptions once per pass, as id and description pairs
            // read from the ID and Description columns, so each new detail record can be labelled
            // without another query.
            var baseCalculo = DBTaxOne.CreateObject<BaseCalculoCredito>().GetData()
                .AsEnumerable()
                .Select(c => new BaseCalculo
                {
                    Id = c.Field<int>("ID"),
                    Descricao = c.Field<string>("Description")
                })
                .ToList();

            // Example routing: CST "50" takes the single-revenue path in either mode. CST "53"
            // takes the multi-revenue path under Proporcional. Under Direta, "53" is outside the
            // direct list, so it goes to the no-credit path. Under Proporcional, any CST outside
            // the list is skipped.
            foreach (var baseApuracaoEntrada in BaseApuracaoEntradas)
            {
                if (CstsEntradas.Contains(baseApuracaoEntrada.Value.CSTPIS))
                {
                    // The else-if is the exact complement of this test, so every CST in the list
                    // reaches one of the two builders. The single-revenue builder gets non-mixed
                    // CSTs, and also any CST when the mode is not Proporcional.
                    if (!CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTPIS)
                        || _storeContrib.IndicadorApropriacaoCredito != ApropriacaoCreditoEnum.Proporcional)
                        DefinirRegistroM105UnicaReceita(baseApuracaoEntrada, registrosM105, baseCalculo);
                    else if (CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTPIS)
                             && _storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
                        DefinirRegistroM105VariasReceitas(baseApuracaoEntrada, registrosM105, baseCalculo);
                }
                else if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Direta)
                {
                    // Only direct mode reaches here. Entries whose CST is not credit-bearing still
                    // produce records that carry bases and quantities but no credit base, unless
                    // their CST is in CSTsSemCreditos.
                    DefinirRegistroM105VariasReceitasSemCredito(baseApuracaoEntrada, registrosM105, baseCalculo);
                }
            }
        }


        /// <summary>
        /// COFINS counterpart of ApurarPISEntradas. It works on a separate M505 list and produces
        /// the M500 summaries.
        /// </summary>
        private void ApurarCOFINSEntradas(
            ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas)
        {
            var registrosM505 = new List<PisCofinsM505>();

            ApurarRegistrosCofinsEntradas(
                BaseApuracaoEntradas, registrosM505);

            CalcularTotalM500(registrosM505);
        }

        /// <summary>
        /// Collapses PIS detail records into summary records keyed by credit type plus rate. The
        /// details of each summary stay attached to it. The computed credit is the base times the
        /// percentage, or the quantity times the per-unit rate.
        /// </summary>
        private void CalcularTotalM100(List<PisCofinsM105> registrosM105)
        {
            // Groups first on five fields. Groups that differ only by CST or base-calculation code
            // are merged afterwards into one summary when they share the credit type and rate.
            var registroM105Agrupados =
                (from c in registrosM105
                 group c by new { c.CstPis, c.CodigoBaseCalculoCredito, c.TipoCredito, c.AliqPis, c.AliqPisQuant }).ToList();

            var m100List = new List<PisCofinsM100>();

            foreach (var registroM105Agrupado in registroM105Agrupados)
            {
                var tipoCredito = registroM105Agrupado.Key.TipoCredito.ToString();

                if (tipoCredito == string.Empty)
                    tipoCredito = registroM105Agrupado.First().TipoCredito.ToString();

                // A positive per-unit rate marks a quantity-based group. The rate is part of the
                // group key, so the first item's value stands for the whole group.
                var aliqQuant = registroM105Agrupado.First().AliqPisQuant > 0;

                // Looks for a summary already built in this run with the same credit type. It
                // compares the per-unit value for quantity-based groups and the percentage
                // otherwise.
                var reg = m100List
                    .Where(c => c.TipoCredito == tipoCredito &&
                                (aliqQuant
                                    ? c.ValorAliquota == registroM105Agrupado.Key.AliqPisQuant
                                    : c.PercentualAliquota == registroM105Agrupado.Key.AliqPis))
                    .FirstOrDefault();
                if (reg == null)
                {
                    reg = DBTaxOne.CreateObject<PisCofinsM100>();
                    reg.DocDate = _storeContrib.DataFinal;
                    reg.EntidadeId = _storeContrib.EntidadeId;
                    reg.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                    reg.TipoCredito = tipoCredito;
                    reg.IndicadorCreditoOriundo = 0;
                    reg.ValorBaseCalculo = registroM105Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    // Only one of the two rate fields is kept. The other is zeroed, which is why
                    // the lookup above compares just the field that applies.
                    reg.PercentualAliquota = aliqQuant ? new decimal(0) : registroM105Agrupado.Key.AliqPis;
                    reg.QuantidadeBaseCalculo = registroM105Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    reg.ValorAliquota = aliqQuant ? registroM105Agrupado.First().AliqPisQuant : new decimal(0);
                    // Examples: value base 1000.00 at 1.65 % gives 1000.00 × 0.0165 = 16.50.
                    // Quantity 200 at 0.50 per unit gives 100.00.
                    reg.ValorCreditoApurado = aliqQuant
                        ? Math.Round(reg.QuantidadeBaseCalculo * reg.ValorAliquota, 2)
                        : Math.Round(reg.ValorBaseCalculo * (reg.PercentualAliquota / 100), 2);
                    reg.ValorAjusteAcrescimo = 0;
                    reg.ValorAjusteReducao = 0;
                    reg.ValorCreditoDiferido = 0;
                    // No adjustments, deferrals or deductions are applied, so the whole computed
                    // credit is reported as available.
                    reg.ValorCreditoDisponivel = reg.ValorCreditoApurado;
                    reg.IndicadorCreditoDisponivel = "0";
                    reg.ValorCreditoDescontado = 0;
                    reg.SaldoCreditos = 0;

                    // Keeps the detail records under the summary so they can be written out
                    // together with it.
                    foreach (var obj in registroM105Agrupado)
                    {
                        reg.RegistrosM105.Add(obj);
                    }
                    m100List.Add(reg);
                }
                else
                {
                    // Adds the bases, then recomputes the credit on the accumulated totals, which
                    // rounds once instead of summing rounded parts. Example at 1.65 %: two bases
                    // of 0.30 give 0.60 × 0.0165 = 0.0099, which rounds to 0.01; rounding each
                    // part gives 0.00 + 0.00.
                    reg.ValorBaseCalculo += registroM105Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    reg.QuantidadeBaseCalculo += registroM105Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    reg.ValorCreditoApurado = aliqQuant
                        ? Math.Round(reg.QuantidadeBaseCalculo * reg.ValorAliquota, 2)
                        : Math.Round(reg.ValorBaseCalculo * (reg.PercentualAliquota / 100), 2);
                    reg.ValorCreditoDisponivel = reg.ValorCreditoApurado;
                    reg.ValorCreditoDescontado = 0;
                    reg.SaldoCreditos = 0;

                    foreach (var obj in registroM105Agrupado)
                    {
                        reg.RegistrosM105.Add(obj);
                    }
                }
            }

            // The previous summaries are discarded even when this run produced none, so the getter
            // then returns 0.
            M100Records.Clear();

            if (m100List.Any())
            {
                M100Records = m100List;
            }
        }


        /// <summary>
        /// Builds or extends one PIS detail record per entry. It uses only the first
        /// base-calculation code and the first credit type of the configuration. The credit base is
        /// the full base minus any cumulative-revenue portion.
        /// </summary>
        private void DefinirRegistroM105UnicaReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            var codigoNatureza = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito();

            // Reuse key: base code, credit type, CST and percentage rate. Entries that differ only
            // in per-unit rate share a record here.
            var registro1500Pis = registrosM105
                .Where(c =>
                    c.CodigoBaseCalculoCredito == codigoNatureza &&
                    c.TipoCredito == naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito() &&
                    baseApuracaoEntrada.Value.CSTPIS == c.CstPis && baseApuracaoEntrada.Value.AliqPIS == c.AliqPis)
                .FirstOrDefault();

            // Tags the entry with the chosen ids. The base code is a string, so it is converted to
            // int for the id field.
            baseApuracaoEntrada.Value.TipoCreditoId = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
            baseApuracaoEntrada.Value.BaseCalculoCreditoId = ((string)naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito()).To<int>();

            if (registro1500Pis == null)
            {
                registro1500Pis = DBTaxOne.CreateObject<PisCofinsM105>();
                registro1500Pis.DocDate = _storeContrib.DataFinal;
                registro1500Pis.EntidadeId = _storeContrib.EntidadeId;
                registro1500Pis.CodigoBaseCalculoCredito = codigoNatureza;
                registro1500Pis.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                registro1500Pis.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;

                // When the configuration says not to prorate, BaseCalculoPIS stays 0. The
                // cumulative portion then comes out 0, and the whole base becomes credit base.
                registro1500Pis.BaseCalculoPIS = naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                    ? 0
                    : baseApuracaoEntrada.Value.BasePIS;

                // Proportional mode takes out the share of cumulative revenue. Other modes take
                // out nothing.
                registro1500Pis.ParcelaValorTotalBaseCalculo =
                    ObterParcelaValorTotalBaseCalculo(registro1500Pis.BaseCalculoPIS);

                // Example: base 1000.00, cumulative revenue 300 of a 1200 total. The ratio is
                // 0.25, the portion is 250.00, and the credit base is 750.00.
                registro1500Pis.ValorTotalBaseCalculoCredito =
                    baseApuracaoEntrada.Value.BasePIS - registro1500Pis.ParcelaValorTotalBaseCalculo;

                registro1500Pis.ValorBaseCalculoCredito = registro1500Pis.ValorTotalBaseCalculoCredito;
                registro1500Pis.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                registro1500Pis.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;

                try
                {
                    // First throws when no description has that id or when the code cannot be
                    // converted. The empty catch then leaves DescricaoCredito unset, and the
                    // record is still built.
                    registro1500Pis.DescricaoCredito = baseCalculo.Where(c => c.Id == ((string)naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito()).To<int>()).First().Descricao;
                }
                catch (Exception) { }

                registro1500Pis.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                registro1500Pis.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                registro1500Pis.TipoCredito = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
                registrosM105.Add(registro1500Pis);
            }
            else
            {
                // Accumulates into the existing record and recomputes the portion from the
                // accumulated prorated base. The portion is rounded once on the total, not per
                // entry.
                registro1500Pis.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                    ? 0
                    : baseApuracaoEntrada.Value.BasePIS;

                registro1500Pis.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;

                registro1500Pis.ParcelaValorTotalBaseCalculo =
                    ObterParcelaValorTotalBaseCalculo(registro1500Pis.BaseCalculoPIS);

                // The credit base is recomputed from the running total, so it always equals the
                // accumulated base minus the current portion.
                registro1500Pis.ValorTotalBaseCalculoCredito =
                    registro1500Pis.ValorTotalBaseCalculo - registro1500Pis.ParcelaValorTotalBaseCalculo;

                registro1500Pis.ValorBaseCalculoCredito = registro1500Pis.ValorTotalBaseCalculoCredito;
                registro1500Pis.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                registro1500Pis.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
            }
        }

        /// <summary>
        /// Fetches the nature/credit-type configuration for one entry. Registers listed in
        /// RegistrosComfiguracao use a lookup by register. All others use a lookup by CST, CFOP,
        /// usage, entity and rates.
        /// </summary>
        private NaturezaTipoCreditoConfig
                    ObterNaturezaBaseCreditoConfig(ApuracaoPisCofinsContrib apuracaoPisCofinsContrib, int entidadeId)
        {
            if (RegistrosComfiguracao.Contains(apuracaoPisCofinsContrib.Registro))
            {
                return _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPorRegistro(apuracaoPisCofinsContrib);
            }

            // When the PIS CST is one of the no-credit codes, the lookup uses the COFINS CST
            // instead.
            var CST = CSTsSemCreditos.Contains(apuracaoPisCofinsContrib.CSTPIS) ? apuracaoPisCofinsContrib.CSTCOFINS : apuracaoPisCofinsContrib.CSTPIS;
            // A positive per-unit rate takes precedence over the percentage for both taxes, so
            // quantity-based entries are matched by their per-unit value.
            var pis = apuracaoPisCofinsContrib.AliqPisValor > 0 ? apuracaoPisCofinsContrib.AliqPisValor : apuracaoPisCofinsContrib.AliqPIS;
            var cofins = apuracaoPisCofinsContrib.AliqCofinsValor > 0 ? apuracaoPisCofinsContrib.AliqCofinsValor : apuracaoPisCofinsContrib.AliqCOFINS;

            var condigConfig = _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosPor(
                                                    CST,
                                                    apuracaoPisCofinsContrib.Cfop,
                                                    apuracaoPisCofinsContrib.Utilizacao,
                                                    entidadeId,
                                                    pis,
                                                    cofins);
            // The lines of the configuration are filled before it is returned. The register-based
            // branch returns its result without this call.
            condigConfig.PreencherLinhas();

            return condigConfig;
        }
        /// <summary>
        /// Returns the part of a base that belongs to cumulative revenue. This is the base times
        /// cumulative revenue over total revenue, rounded to 2 places. It is 0 outside proportional
        /// mode and 0 when total revenue is zero, which prevents division by zero.
        /// </summary>
        private decimal ObterParcelaValorTotalBaseCalculo(decimal baseCalculo)
        {
            if (_storeContrib.IndicadorApropriacaoCredito != ApropriacaoCreditoEnum.Proporcional)
                return 0m;

            if (_storeContrib.ReceitaBrutaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaCumulativa / _storeContrib.ReceitaBrutaTotal;

            return Math.Round(baseCalculo * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Used for mixed-revenue CSTs in proportional mode. If the configuration has no
        /// credit-type lines, the entry is treated as single-revenue. Otherwise it is split across
        /// the configured lines.
        /// </summary>
        private void DefinirRegistroM105VariasReceitas(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            // The fallback credits the full base, less the cumulative portion, under the first
            // configured type.
            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM105UnicaReceita(
                    baseApuracaoEntrada, registrosM105, baseCalculo);
                return;
            }
            GerarRegistro105ComVariosTiposDeReceita(baseApuracaoEntrada, registrosM105, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// Creates or extends one PIS detail record per configured credit-type line. Each record
        /// holds the entry's full base in its totals, but only the revenue-share portion for its
        /// line as credit base.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM105> registrosM105,
            List<BaseCalculo> baseCalculo,
            NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (TipoCreditoNaturezaConfiguracao tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                var codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                // When the entry has no percentage rate, records are matched on the per-unit rate
                // instead. This keeps quantity-based entries with different unit rates apart.
                var registro1500Pis = registrosM105
                .Where(c =>
                    c.CodigoBaseCalculoCredito == codigoNatureza &&
                    c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                    baseApuracaoEntrada.Value.CSTPIS == c.CstPis && (
                        baseApuracaoEntrada.Value.AliqPIS == 0 ?
                       c.AliqPisQuant == baseApuracaoEntrada.Value.AliqPisValor :
                       c.AliqPis == baseApuracaoEntrada.Value.AliqPIS)
                    )
                .FirstOrDefault();

                // Overwritten on every loop pass, so the entry ends tagged with the last
                // configured line.
                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registro1500Pis == null)
                {
                    registro1500Pis = DBTaxOne.CreateObject<PisCofinsM105>();
                    registro1500Pis.DocDate = _storeContrib.DataFinal;
                    registro1500Pis.EntidadeId = _storeContrib.EntidadeId;
                    registro1500Pis.CodigoBaseCalculoCredito = codigoNatureza;
                    registro1500Pis.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                    registro1500Pis.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;

                    registro1500Pis.BaseCalculoPIS = naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                        ? 0
                        : baseApuracaoEntrada.Value.BasePIS;

                    registro1500Pis.ParcelaValorTotalBaseCalculo =
                        ObterParcelaValorTotalBaseCalculo(registro1500Pis.BaseCalculoPIS);

                    registro1500Pis.ValorTotalBaseCalculoCredito =
                        baseApuracaoEntrada.Value.BasePIS - registro1500Pis.ParcelaValorTotalBaseCalculo;

                    // Example: CST 53, type 101, credit base 750.00, taxed revenue 600 and
                    // non-taxed revenue 400. The ratio is 0.6, giving 450.00. A line of type 2xx
                    // would get the remaining 300.00.
                    registro1500Pis.ValorBaseCalculoCredito =
                        ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId,
                            baseApuracaoEntrada.Value.CSTPIS, registro1500Pis.ValorTotalBaseCalculoCredito);

                    registro1500Pis.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registro1500Pis.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;

                    try
                    {
                        registro1500Pis.DescricaoCredito = baseCalculo.Where(c => c.Id == tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId).First().Descricao;
                    }
                    catch (Exception) { }

                    registro1500Pis.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                    registro1500Pis.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                    registro1500Pis.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM105.Add(registro1500Pis);
                }
                else
                {
                    registro1500Pis.BaseCalculoPIS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                        ? 0
                        : baseApuracaoEntrada.Value.BasePIS;
                    registro1500Pis.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;

                    registro1500Pis.ParcelaValorTotalBaseCalculo =
                        ObterParcelaValorTotalBaseCalculo(registro1500Pis.BaseCalculoPIS);

                    registro1500Pis.ValorTotalBaseCalculoCredito =
                        registro1500Pis.ValorTotalBaseCalculo - registro1500Pis.ParcelaValorTotalBaseCalculo;

                    // The share is recomputed on the accumulated credit base, so the rounding
                    // applies to the total.
                    registro1500Pis.ValorBaseCalculoCredito =
                        ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId,
                            baseApuracaoEntrada.Value.CSTPIS, registro1500Pis.ValorTotalBaseCalculoCredito);

                    registro1500Pis.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registro1500Pis.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                }
            }
        }
        /// <summary>
        /// Picks the revenue-share function from the CST pair and the first character of the credit
        /// type. Combinations the CST does not cover return 0. For example, CST 53 with type 301
        /// gets no credit base, while CST 54 with type 301 gets the export share.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoVariasReceitas(int tipoCreditoId, string CST, decimal valorTotalBaseCalculoCredito)
        {
            switch (CST)
            {
                case "53":
                case "63":
                    {
                        if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoTributadoMercadoInterno53_63(valorTotalBaseCalculoCredito);
                        if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoNaoTribtadoMercadoInterno53_63(valorTotalBaseCalculoCredito);
                        else return 0;
                    }
                case "54":
                case "64":
                    {
                        if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoTributadoMercadoInterno54_64(valorTotalBaseCalculoCredito);
                        if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                            return ObterValorBaseCalculoCreditoExportacao54_64(valorTotalBaseCalculoCredito);
                        else return 0;
                    }
                case "55":
                case "65":
                    {
                        if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno55_65(valorTotalBaseCalculoCredito);
                        if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                            return ObterValorBaseCalculoCreditoExportacao55_65(valorTotalBaseCalculoCredito);
                        else return 0;
                    }
                case "56":
                case "66":
                    {
                        if (tipoCreditoId.ToString().StartsWith(_tipoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoTributadoMercadoInterno56_66(valorTotalBaseCalculoCredito);
                        if (tipoCreditoId.ToString().StartsWith(_tipoNaoTributadoMercadoInterno))
                            return ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno56_66(valorTotalBaseCalculoCredito);
                        if (tipoCreditoId.ToString().StartsWith(_tipoExportacao))
                            return ObterValorBaseCalculoCreditoExportacao56_66(valorTotalBaseCalculoCredito);
                        else return 0;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }
        /// <summary>
        /// Taxed-domestic share for CSTs 53/63, taken over taxed plus non-taxed domestic revenue.
        /// Example: 600 / (600 + 400) = 0.6. A zero denominator gives 0.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno53_63(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Non-taxed-domestic share for CSTs 53/63, over the same denominator as the taxed share.
        /// Before rounding, the two shares add up to the whole base.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTribtadoMercadoInterno53_63(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Taxed-domestic share for CSTs 54/64, taken over taxed domestic plus export revenue.
        /// Non-taxed revenue is left out of the denominator.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno54_64(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }
        /// <summary>
        /// Export share for CSTs 54/64. It complements the taxed-domestic share over the same
        /// denominator.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao54_64(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaExportacao /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Non-taxed-domestic share for CSTs 55/65, taken over non-taxed domestic plus export
        /// revenue.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno55_65(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Export share for CSTs 55/65. It complements the non-taxed-domestic share over the same
        /// denominator.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao55_65(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaExportacao /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Taxed-domestic share for CSTs 56/66, taken over all three non-cumulative revenue totals.
        /// Example: 500 / (200 + 500 + 300) = 0.5.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoTributadoMercadoInterno56_66(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Non-taxed-domestic share for CSTs 56/66, over the three-way total.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoNaoTributadoMercadoInterno56_66(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Export share for CSTs 56/66, over the three-way total. Before rounding, the three shares
        /// for 56/66 add up to the whole base.
        /// </summary>
        private decimal ObterValorBaseCalculoCreditoExportacao56_66(decimal valorBaseCalculoCredito)
        {
            var receitaBrutaNaoCumulativaTotal = _storeContrib.ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaTributadaMercadoInterno +
                                                 _storeContrib.ReceitaBrutaNaoAcumulativaExportacao;

            if (receitaBrutaNaoCumulativaTotal == 0)
                return 0m;

            var aliquotaATUtilizar = _storeContrib.ReceitaBrutaNaoAcumulativaExportacao /
                                     receitaBrutaNaoCumulativaTotal;

            return Math.Round(valorBaseCalculoCredito * aliquotaATUtilizar, 2);
        }

        /// <summary>
        /// Reached only in direct mode, for CSTs outside the direct list. The records it builds
        /// carry the bases and quantities, with the credit base held at zero.
        /// </summary>
        private void DefinirRegistroM105VariasReceitasSemCredito(
            KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM105> registrosM105, List<BaseCalculo> baseCalculo)
        {
            // Entries with no-credit CSTs produce no record at all.
            if (CSTsSemCreditos.Contains(baseApuracaoEntrada.Value.CSTPIS))
                return;

            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            // Without configured lines, the entry falls back to the single-revenue builder, which
            // sets a full credit base instead of zero.
            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM105UnicaReceita(
                    baseApuracaoEntrada, registrosM105, baseCalculo);
                return;
            }
            GerarRegistro105ComVariosTiposDeReceitaSemCredito(baseApuracaoEntrada, registrosM105, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// Creates or extends one zero-credit PIS detail record per configured line. Records are
        /// matched on percentage rate only.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceitaSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM105> registrosM105,
            List<BaseCalculo> baseCalculo,
            NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (TipoCreditoNaturezaConfiguracao tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                var codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                var registro1500Pis = registrosM105
                    .Where(c =>
                        c.CodigoBaseCalculoCredito == codigoNatureza &&
                        c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                        baseApuracaoEntrada.Value.CSTPIS == c.CstPis && c.AliqPis == baseApuracaoEntrada.Value.AliqPIS)
                    .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;
                if (registro1500Pis == null)
                {
                    registro1500Pis = DBTaxOne.CreateObject<PisCofinsM105>();
                    registro1500Pis.DocDate = _storeContrib.DataFinal;
                    registro1500Pis.EntidadeId = _storeContrib.EntidadeId;
                    registro1500Pis.CodigoBaseCalculoCredito = codigoNatureza;
                    registro1500Pis.CstPis = baseApuracaoEntrada.Value.CSTPIS;
                    registro1500Pis.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BasePIS;
                    // No cumulative portion is taken out here, so the total credit base equals the
                    // accumulated base.
                    registro1500Pis.ParcelaValorTotalBaseCalculo = 0;
                    registro1500Pis.ValorTotalBaseCalculoCredito =
                        baseApuracaoEntrada.Value.BasePIS - registro1500Pis.ParcelaValorTotalBaseCalculo;

                    // Kept at zero, so these records add nothing to the value base from which the
                    // M100 percentage credit is computed.
                    registro1500Pis.ValorBaseCalculoCredito = 0;
                    registro1500Pis.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registro1500Pis.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBasePIS;

                    try
                    {
                        registro1500Pis.DescricaoCredito = baseCalculo.Where(c => c.Id == tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId).First().Descricao;
                    }
                    catch (Exception) { }
                    registro1500Pis.AliqPis = baseApuracaoEntrada.Value.AliqPIS;
                    registro1500Pis.AliqPisQuant = baseApuracaoEntrada.Value.AliqPisValor;
                    registro1500Pis.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM105.Add(registro1500Pis);
                }
                else
                {
                    registro1500Pis.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BasePIS;
                    registro1500Pis.ParcelaValorTotalBaseCalculo = 0;
                    registro1500Pis.ValorTotalBaseCalculoCredito =
                        registro1500Pis.ValorTotalBaseCalculo - registro1500Pis.ParcelaValorTotalBaseCalculo;
                    registro1500Pis.ValorBaseCalculoCredito = 0;
                    registro1500Pis.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                    registro1500Pis.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBasePIS;
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of ApurarRegistrosPisEntradas. It routes on CSTCOFINS and builds M505
        /// records using the same rules.
        /// </summary>
        private void ApurarRegistrosCofinsEntradas(
             ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas,
            List<PisCofinsM505> registrosM505)
        {
            // Same description load as the PIS pass, run again for this pass.
            var baseCalculo = DBTaxOne.CreateObject<BaseCalculoCredito>().GetData()
                .AsEnumerable()
                .Select(c => new BaseCalculo
                {
                    Id = c.Field<int>("ID"),
                    Descricao = c.Field<string>("Description")
                })
                .ToList();

            foreach (var baseApuracaoEntrada in BaseApuracaoEntradas)
            {
                if (CstsEntradas.Contains(baseApuracaoEntrada.Value.CSTCOFINS))
                {
                    if (!CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTCOFINS)
                        || _storeContrib.IndicadorApropriacaoCredito != ApropriacaoCreditoEnum.Proporcional)
                        DefinirRegistroM505UnicaReceita(baseApuracaoEntrada, registrosM505, baseCalculo);
                    else if (CSTCreditoVinculadoMaisDeUmaReceita.Contains(baseApuracaoEntrada.Value.CSTCOFINS)
                             && _storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Proporcional)
                        DefinirRegistroM505VariasReceitas(baseApuracaoEntrada, registrosM505, baseCalculo);
                }
                else if (_storeContrib.IndicadorApropriacaoCredito == ApropriacaoCreditoEnum.Direta)
                {
                    DefinirRegistroM505VariasReceitasSemCredito(baseApuracaoEntrada, registrosM505, baseCalculo);
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of DefinirRegistroM105UnicaReceita. It uses the COFINS base,
        /// quantity, CST and rates.
        /// </summary>
        private void DefinirRegistroM505UnicaReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);
            var codigoNatureza = naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito();

            // Reuse key: base code, credit type, COFINS CST and percentage rate.
            var registro1500Cofins = registrosM505
                .Where(c =>
                    c.CodigoBaseCalculoCredito == codigoNatureza &&
                    c.TipoCredito == naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito() &&
                    baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins && baseApuracaoEntrada.Value.AliqCOFINS == c.AliqCofins)
                .FirstOrDefault();

            baseApuracaoEntrada.Value.TipoCreditoId = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
            baseApuracaoEntrada.Value.BaseCalculoCreditoId = ((string)naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito()).To<int>();
            if (registro1500Cofins == null)
            {
                registro1500Cofins = DBTaxOne.CreateObject<PisCofinsM505>();
                registro1500Cofins.DocDate = _storeContrib.DataFinal;
                registro1500Cofins.EntidadeId = _storeContrib.EntidadeId;
                registro1500Cofins.CodigoBaseCalculoCredito = codigoNatureza;
                registro1500Cofins.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                registro1500Cofins.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;

                registro1500Cofins.BaseCalculoCOFINS = naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                    ? 0
                    : baseApuracaoEntrada.Value.BaseCOFINS;

                registro1500Cofins.ParcelaValorTotalBaseCalculo =
                    ObterParcelaValorTotalBaseCalculo(registro1500Cofins.BaseCalculoCOFINS);

                // Example: base 1000.00 with a cumulative ratio of 0.25 gives a portion of 250.00
                // and a credit base of 750.00.
                registro1500Cofins.ValorTotalBaseCalculoCredito =
                    baseApuracaoEntrada.Value.BaseCOFINS - registro1500Cofins.ParcelaValorTotalBaseCalculo;

                registro1500Cofins.ValorBaseCalculoCredito = registro1500Cofins.ValorTotalBaseCalculoCredito;
                registro1500Cofins.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;

                try
                {
                    // As on the PIS side, a missing description or a code that cannot be converted
                    // is swallowed, and DescricaoCredito stays unset.
                    registro1500Cofins.DescricaoCredito = baseCalculo.Where(c => c.Id == ((string)naturezaBaseCredConfig.ObterPrimeiroBaseCalculoCredito()).To<int>()).First().Descricao;
                }
                catch (Exception) { }

                registro1500Cofins.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                registro1500Cofins.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                registro1500Cofins.TipoCredito = naturezaBaseCredConfig.ObterPrimeiroTipoDeCredito();
                registrosM505.Add(registro1500Cofins);
            }
            else
            {
                // Accumulates the prorated base and total base, then recomputes the portion and
                // credit base from those totals.
                registro1500Cofins.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                    ? 0
                    : baseApuracaoEntrada.Value.BaseCOFINS;

                registro1500Cofins.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;

                registro1500Cofins.ParcelaValorTotalBaseCalculo =
                    ObterParcelaValorTotalBaseCalculo(registro1500Cofins.BaseCalculoCOFINS);

                registro1500Cofins.ValorTotalBaseCalculoCredito =
                    registro1500Cofins.ValorTotalBaseCalculo - registro1500Cofins.ParcelaValorTotalBaseCalculo;

                registro1500Cofins.ValorBaseCalculoCredito = registro1500Cofins.ValorTotalBaseCalculoCredito;
                registro1500Cofins.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
            }
        }

        /// <summary>
        /// COFINS counterpart of DefinirRegistroM105VariasReceitas. Without configured lines it
        /// falls back to the single-revenue builder.
        /// </summary>
        private void DefinirRegistroM505VariasReceitas(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM505UnicaReceita(
                    baseApuracaoEntrada, registrosM505, baseCalculo);
                return;
            }
            GerarRegistro105ComVariosTiposDeReceita(baseApuracaoEntrada, registrosM505, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// Overload for M505 records that splits the COFINS base across configured lines by revenue
        /// share.
        /// </summary>
        private void GerarRegistro105ComVariosTiposDeReceita(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
            List<PisCofinsM505> registrosM505,
            List<BaseCalculo> baseCalculo,
            NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (TipoCreditoNaturezaConfiguracao tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                var codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                // Besides base code, credit type and CST, this match requires equal percentage
                // rates. A zero percentage then also requires equal per-unit rates.
                var registro1500Cofins = registrosM505
                .Where(c =>
                    c.CodigoBaseCalculoCredito == codigoNatureza &&
                    c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                    baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins &&
                    c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS && (
                        baseApuracaoEntrada.Value.AliqCOFINS == 0 ?
                       c.AliqCofinsQuant == baseApuracaoEntrada.Value.AliqCofinsValor :
                       c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS)
                    )
                .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;

                if (registro1500Cofins == null)
                {
                    registro1500Cofins = DBTaxOne.CreateObject<PisCofinsM505>();
                    registro1500Cofins.DocDate = _storeContrib.DataFinal;
                    registro1500Cofins.EntidadeId = _storeContrib.EntidadeId;
                    registro1500Cofins.CodigoBaseCalculoCredito = codigoNatureza;
                    registro1500Cofins.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                    registro1500Cofins.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;

                    registro1500Cofins.BaseCalculoCOFINS = naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                        ? 0
                        : baseApuracaoEntrada.Value.BaseCOFINS;

                    registro1500Cofins.ParcelaValorTotalBaseCalculo =
                        ObterParcelaValorTotalBaseCalculo(registro1500Cofins.BaseCalculoCOFINS);

                    registro1500Cofins.ValorTotalBaseCalculoCredito =
                        baseApuracaoEntrada.Value.BaseCOFINS - registro1500Cofins.ParcelaValorTotalBaseCalculo;

                    // The same CST/credit-type dispatch as PIS, applied to the COFINS credit base.
                    registro1500Cofins.ValorBaseCalculoCredito =
                        ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId,
                            baseApuracaoEntrada.Value.CSTCOFINS, registro1500Cofins.ValorTotalBaseCalculoCredito);

                    registro1500Cofins.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;

                    try
                    {
                        registro1500Cofins.DescricaoCredito = baseCalculo.Where(c => c.Id == (tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId)).First().Descricao;
                    }
                    catch (Exception) { }

                    registro1500Cofins.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                    registro1500Cofins.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                    registro1500Cofins.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM505.Add(registro1500Cofins);
                }
                else
                {
                    registro1500Cofins.BaseCalculoCOFINS += naturezaBaseCredConfig.NaoRatearParcelaBaseCalculo
                        ? 0
                        : baseApuracaoEntrada.Value.BaseCOFINS;

                    registro1500Cofins.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;
                    registro1500Cofins.ParcelaValorTotalBaseCalculo =
                        ObterParcelaValorTotalBaseCalculo(registro1500Cofins.BaseCalculoCOFINS);

                    registro1500Cofins.ValorTotalBaseCalculoCredito =
                        registro1500Cofins.ValorTotalBaseCalculo - registro1500Cofins.ParcelaValorTotalBaseCalculo;

                    // The share is recomputed on the accumulated COFINS credit base after each
                    // added entry.
                    registro1500Cofins.ValorBaseCalculoCredito =
                        ObterValorBaseCalculoCreditoVariasReceitas(tipoCreditoNaturezaConfiguracao.TipoCreditoId,
                            baseApuracaoEntrada.Value.CSTCOFINS, registro1500Cofins.ValorTotalBaseCalculoCredito);

                    registro1500Cofins.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of the no-credit path. No-credit CSTs are skipped, and a
        /// configuration without lines falls back to the single-revenue builder.
        /// </summary>
        private void DefinirRegistroM505VariasReceitasSemCredito(
           KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
           List<PisCofinsM505> registrosM505, List<BaseCalculo> baseCalculo)
        {
            if (CSTsSemCreditos.Contains(baseApuracaoEntrada.Value.CSTCOFINS))
                return;

            var naturezaBaseCredConfig = ObterNaturezaBaseCreditoConfig(baseApuracaoEntrada.Value, _storeContrib.EntidadeId);

            if (!naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao.Any())
            {
                DefinirRegistroM505UnicaReceita(
                    baseApuracaoEntrada, registrosM505, baseCalculo);
                return;
            }
            GerarRegistro505ComVariosTiposDeReceitaSemCredito(baseApuracaoEntrada, registrosM505, baseCalculo, naturezaBaseCredConfig);
        }

        /// <summary>
        /// Creates or extends zero-credit COFINS detail records, one per configured line, matched
        /// on percentage rate.
        /// </summary>
        private void GerarRegistro505ComVariosTiposDeReceitaSemCredito(KeyValuePair<string, ApuracaoPisCofinsContrib> baseApuracaoEntrada,
                   List<PisCofinsM505> registrosM505,
                   List<BaseCalculo> baseCalculo,
                   NaturezaTipoCreditoConfig naturezaBaseCredConfig)
        {
            foreach (TipoCreditoNaturezaConfiguracao tipoCreditoNaturezaConfiguracao in naturezaBaseCredConfig.TiposCreditosNaturezaConfiguracao)
            {
                var codigoNatureza = tipoCreditoNaturezaConfiguracao.BaseCalculoCredito;

                var registro1500Cofins = registrosM505
                    .Where(c =>
                        c.CodigoBaseCalculoCredito == codigoNatureza &&
                        c.TipoCredito == tipoCreditoNaturezaConfiguracao.TipoCreditoId &&
                        baseApuracaoEntrada.Value.CSTCOFINS == c.CstCofins && c.AliqCofins == baseApuracaoEntrada.Value.AliqCOFINS)
                    .FirstOrDefault();

                baseApuracaoEntrada.Value.TipoCreditoId = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                baseApuracaoEntrada.Value.BaseCalculoCreditoId = tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId;
                if (registro1500Cofins == null)
                {
                    registro1500Cofins = DBTaxOne.CreateObject<PisCofinsM505>();
                    registro1500Cofins.DocDate = _storeContrib.DataFinal;
                    registro1500Cofins.EntidadeId = _storeContrib.EntidadeId;
                    registro1500Cofins.CodigoBaseCalculoCredito = codigoNatureza;
                    registro1500Cofins.CstCofins = baseApuracaoEntrada.Value.CSTCOFINS;
                    registro1500Cofins.ValorTotalBaseCalculo = baseApuracaoEntrada.Value.BaseCOFINS;
                    registro1500Cofins.ParcelaValorTotalBaseCalculo = 0;
                    registro1500Cofins.ValorTotalBaseCalculoCredito =
                        baseApuracaoEntrada.Value.BaseCOFINS - registro1500Cofins.ParcelaValorTotalBaseCalculo;

                    // Zero credit base, so these records add nothing to the value base behind the
                    // M500 percentage credit.
                    registro1500Cofins.ValorBaseCalculoCredito = 0;
                    registro1500Cofins.QuantidadeTotalBaseCalculoCredito = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade = baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;

                    try
                    {
                        registro1500Cofins.DescricaoCredito = baseCalculo.Where(c => c.Id == tipoCreditoNaturezaConfiguracao.BaseCalculoCreditoId).First().Descricao;
                    }
                    catch (Exception) { }
                    registro1500Cofins.AliqCofins = baseApuracaoEntrada.Value.AliqCOFINS;
                    registro1500Cofins.AliqCofinsQuant = baseApuracaoEntrada.Value.AliqCofinsValor;
                    registro1500Cofins.TipoCredito = tipoCreditoNaturezaConfiguracao.TipoCreditoId;
                    registrosM505.Add(registro1500Cofins);
                }
                else
                {
                    registro1500Cofins.ValorTotalBaseCalculo += baseApuracaoEntrada.Value.BaseCOFINS;
                    registro1500Cofins.ParcelaValorTotalBaseCalculo = 0;
                    registro1500Cofins.ValorTotalBaseCalculoCredito =
                        registro1500Cofins.ValorTotalBaseCalculo - registro1500Cofins.ParcelaValorTotalBaseCalculo;
                    registro1500Cofins.ValorBaseCalculoCredito = 0;
                    registro1500Cofins.QuantidadeTotalBaseCalculoCredito += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                    registro1500Cofins.ParcelaBaseCalculoCreditoQuantidade += baseApuracaoEntrada.Value.QuantidadeBaseCOFINS;
                }
            }
        }

        /// <summary>
        /// Collapses COFINS detail records into M500 summaries, following the same steps as
        /// CalcularTotalM100.
        /// </summary>
        private void CalcularTotalM500(List<PisCofinsM505> registrosM505)
        {
            var registroM505Agrupados =
                (from c in registrosM505
                    group c by new { c.CstCofins, c.CodigoBaseCalculoCredito, c.AliqCofins, c.TipoCredito, c.AliqCofinsQuant }).ToList();

            var m500List = new List<PisCofinsM500>();

            foreach (var registroM505Agrupado in registroM505Agrupados)
            {
                var tipoCredito = registroM505Agrupado.Key.TipoCredito.ToString();

                if (tipoCredito == string.Empty)
                    tipoCredito = registroM505Agrupado.First().TipoCredito.ToString();

                var aliqQuant = registroM505Agrupado.First().AliqCofinsQuant > 0;

                // This lookup requires an equal stored percentage in both cases. A quantity-based
                // group (stored percentage 0) therefore only joins summaries whose percentage is
                // also 0 and whose per-unit value matches.
                var reg = m500List
                    .Where(c =>
                        c.TipoCredito == tipoCredito &&
                        c.PercentualAliquota == registroM505Agrupado.Key.AliqCofins &&
                        (aliqQuant
                            ? c.ValorAliquota == registroM505Agrupado.Key.AliqCofinsQuant
                            : c.PercentualAliquota == registroM505Agrupado.Key.AliqCofins))
                    .FirstOrDefault();

                if (reg == null)
                {
                    reg = DBTaxOne.CreateObject<PisCofinsM500>();
                    reg.DocDate = _storeContrib.DataFinal;
                    reg.EntidadeId = _storeContrib.EntidadeId;
                    reg.PisCofinsSettingId = _storeContrib.PisCofinsSetting.Id;
                    reg.TipoCredito = tipoCredito;
                    reg.IndicadorCreditoOriundo = 0;
                    reg.ValorBaseCalculo = registroM505Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    reg.PercentualAliquota = aliqQuant ? new decimal(0) : registroM505Agrupado.Key.AliqCofins;
                    reg.QuantidadeBaseCalculo = registroM505Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    reg.ValorAliquota = aliqQuant ? registroM505Agrupado.First().AliqCofinsQuant : new decimal(0);
                    // Example: base 1000.00 at 7.6 % gives 76.00. Quantity 200 at 0.25 per unit
                    // gives 50.00.
                    reg.ValorCreditoApurado = aliqQuant
                        ? Math.Round(reg.QuantidadeBaseCalculo * reg.ValorAliquota, 2)
                        : Math.Round(reg.ValorBaseCalculo * (reg.PercentualAliquota / 100), 2);
                    reg.ValorAjusteAcrescimo = 0;
                    reg.ValorAjusteReducao = 0;
                    reg.ValorCreditoDiferido = 0;
                    reg.ValorCreditoDisponivel = reg.ValorCreditoApurado;
                    reg.IndicadorCreditoDisponivel = "0";
                    reg.ValorCreditoDescontado = 0;
                    reg.SaldoCreditos = 0;

                    foreach (var obj in registroM505Agrupado)
                    {
                        reg.RegistrosM505.Add(obj);
                    }
                    m500List.Add(reg);
                }
                else
                {
                    // Adds the group's bases, then recomputes the credit from the running totals
                    // with one final rounding.
                    reg.ValorBaseCalculo += registroM505Agrupado.Sum(c => c.ValorBaseCalculoCredito);
                    reg.QuantidadeBaseCalculo += registroM505Agrupado.Sum(c => c.QuantidadeTotalBaseCalculoCredito);
                    reg.ValorCreditoApurado = aliqQuant
                        ? Math.Round(reg.QuantidadeBaseCalculo * reg.ValorAliquota, 2)
                        : Math.Round(reg.ValorBaseCalculo * (reg.PercentualAliquota / 100), 2);
                    reg.ValorCreditoDisponivel = reg.ValorCreditoApurado;
                    reg.ValorCreditoDescontado = 0;
                    reg.SaldoCreditos = 0;

                    foreach (var obj in registroM505Agrupado)
                    {
                        reg.RegistrosM505.Add(obj);
                    }
                }
            }

            // Replaces the previous COFINS summaries, even with an empty result.
            M500Records.Clear();

            if (m500List.Any())
            {
                M500Records = m500List;
            }
        }

        /// <summary>
        /// Builds the id-to-description list from the BaseCalculoCredito table, with the same
        /// projection as the inline loads in the two routing methods.
        /// </summary>
        private List<BaseCalculo> LoadBaseCalculo()
        {
            var baseCalculo = DBTaxOne.CreateObject<BaseCalculoCredito>().GetData()
                .AsEnumerable()
                .Select(c => new BaseCalculo
                {
                    Id = c.Field<int>("ID"),
                    Descricao = c.Field<string>("Description")
                })
                .ToList();

            return baseCalculo;
        }
    }
}
