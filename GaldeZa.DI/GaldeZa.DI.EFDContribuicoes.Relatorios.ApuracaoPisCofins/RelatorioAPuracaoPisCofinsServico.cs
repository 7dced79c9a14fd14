/*
 * Builds the data behind the PIS/COFINS apuração report and sends it to one of three outputs: a
 * prepared report saved to a file, an on-screen preview, or a PDF export. Each public entry point
 * fills the shared dictionary _dadosDoRelatorio with the same seven named data sources. These are
 * a one-row header, two groupings of the fiscal rows passed in, per-period consolidations read
 * from the M200 and M600 registers, and a credit demonstration built from the M100/M105 and
 * M500/M505 registers. The dictionary keys are the names under which the lists are registered in
 * the ApuracaoPisCofins.frx template, and each source is then enabled. DefinirDemostracaoCreditos
 * must run before its two lists are added, because it replaces those lists.
 */
using Dominio.Sped.PisCofins.Models;
using FastReport;
using FastReport.Data;
using Obberel.Framework;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Relatorios;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Relatorios.ApuracaoPisCofins
{
    /// <summary>
    /// Report service for the PIS/COFINS apuração, reusing ObterArquivoRelatorio from
    /// RelatorioServico to load the report template bytes.
    /// </summary>
    public class RelatorioAPuracaoPisCofinsServico : RelatorioServico
    {
        /// <summary>
        /// Maps each data source name to its rows, and is rebuilt at the start of each output
        /// method. Dictionary.Add throws on a repeated key, so filling an old dictionary a second
        /// time would fail on the first key.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;

        public RelatorioAPuracaoPisCofinsServico()
        {
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
        }

        public DadosImpressao ObterDadosImpressao(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins)
        {
            return new DadosImpressao
            {
                NomeArquivo = string.Empty
            };
        }

        /// <summary>
        /// Builds every data source, then hands the template and data to
        /// CrirNovoRelatorioParaDesenhar, which prepares the report and saves it. The path that
        /// method returns is not passed on here.
        /// </summary>
        public void CriarNovoRelatorio(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins, PisCofinsSetting pisCofinsSetting)
        {
            // The template is read before any database lookups, and the same stream is later
            // loaded into the FastReport Report.
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio("ApuracaoPisCofins.frx");
            // A fresh dictionary is needed so the Add calls below never meet keys left over from
            // an earlier call on this instance.
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            // The entity is created empty, given its ID from the settings, and only then filled by
            // GetByKey, so the ID must be set first.
            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = pisCofinsSetting.EntidadeId;
            entidade.GetByKey();

            // The header takes the contributor name and CNPJ from the loaded entity, the period
            // from the settings, and a regime text composed by ObterRegime.
            var cabecalhoRelatorio = new CabecalhoRelatorio()
            {
                Contribuinte = entidade.NomeFantasia,
                Cnpj = entidade.CNPJ,
                DataInicio = pisCofinsSetting.DataInicial,
                DataFim = pisCofinsSetting.DataFinal,
                Regime = ObterRegime(pisCofinsSetting)
            };

            // The header is wrapped in a one-item list because RegisterData takes an IEnumerable,
            // and a single row gives the template one header record.
            var cabecalhoRelatorioList = new List<CabecalhoRelatorio>();
            cabecalhoRelatorioList.Add(cabecalhoRelatorio);
            _dadosDoRelatorio.Add("CabecalhoPisCofins", cabecalhoRelatorioList);


            // Two views of the same fiscal rows: totals by CST and operation indicator, then the
            // outbound rows broken down by register and rates.
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscais", ObterDetalhesRelatorioRegistrosFiscais(ApuracaoPisCofins));
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscaisPorRegistro", ObterDetalhesRelatorioRegistrosFiscaisPorRegistro(ApuracaoPisCofins));
            // One consolidation row per M200 register for PIS and per M600 register for COFINS,
            // both shaped as ConsolidacaoContribuicaoPeriodo.
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoPis", ObterConsolidacaoContribuicaoPeriodoPis(pisCofinsSetting));
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoCofins", ObterConsolidacaoContribuicaoPeriodoCofins(pisCofinsSetting));

            // Replaces _demostracaoCreditosCabecalhoList and _demostracaoCreditosLinhaList, so the
            // two Add calls that follow pick up the lists for these settings.
            DefinirDemostracaoCreditos(pisCofinsSetting);
            _dadosDoRelatorio.Add("DemostracaoCreditosCabecalho", _demostracaoCreditosCabecalhoList);
            _dadosDoRelatorio.Add("DemostracaoCreditosLinha", _demostracaoCreditosLinhaList);

            CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Joins the descriptions of three lookup records into one regime text. Each record is
        /// loaded by setting its ID from the matching enum in the settings and calling GetByKey.
        /// Periods are removed from each description and the parts are joined with hyphens. For
        /// example, descriptions "A.B", "C.D" and "E.F" give "AB-CD-EF".
        /// </summary>
        private string ObterRegime(PisCofinsSetting pisCofinsSetting)
        {
            var incidencia = DBTaxOne.CreateObject<IncidenciaTributaria>();
            incidencia.ID = pisCofinsSetting.IncidenciaTributariaEnum;
            incidencia.GetByKey();

            var tipoContribuicao = DBTaxOne.CreateObject<TipoContribuicao>();
            tipoContribuicao.ID = pisCofinsSetting.TipoContribuicaoEnum;
            tipoContribuicao.GetByKey();

            var regimeCumulativo = DBTaxOne.CreateObject<RegimeCumulativo>();
            regimeCumulativo.ID = pisCofinsSetting.RegimeCumulativoEnum;
            regimeCumulativo.GetByKey();

            // Incidence and contribution type are always part of the text, so this gives at least
            // two hyphen-joined parts.
            var regime = incidencia.Description.Replace(".", "") + "-" + tipoContribuicao.Description.Replace(".", "");

            // The cumulative-regime description is added as a third part unless its ID is
            // NaoInformarNaoLCP_17_18. In that case the earlier example stays "AB-CD".
            if (regimeCumulativo.ID != RegimeCumulativoEnum.NaoInformarNaoLCP_17_18)
            {
                regime = regime + "-" + regimeCumulativo.Description.Replace(".", "");
            }

            return regime;
        }

        /// <summary>
        /// Loads the template, registers and enables every data source, prepares the report, and
        /// saves the prepared report to a fixed path, which it returns. The variaveis parameter is
        /// not read.
        /// </summary>
        public string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> dadosDoRelatorio, Dictionary<string, object> variaveis = null)
        {
            Report Relatorio = new Report();
            Relatorio.Load(bytesDoArquivoDoRelatorio);
            // Each list is registered under its dictionary key, which is the name the template's
            // data bands look up.
            foreach (var item in dadosDoRelatorio)
            {
                Relatorio.RegisterData(item.Value, item.Key);
            }

            // Enabling runs as a second pass after all sources are registered. GetDataSource finds
            // each source by the name it was registered under.
            foreach (var item in dadosDoRelatorio)
            {
                Relatorio.GetDataSource(item.Key).Enabled = true;
            }
            // Prepare runs the template against the registered data before the result is written
            // to disk.
            Relatorio.Report.Prepare();
            string CaminhoArquivo = "C:\\Relatorio" + "\\ApuracaoPisCofins" + ".frx";

            Relatorio.Save(CaminhoArquivo);
            return CaminhoArquivo;
        }

        /// <summary>
        /// Builds the same seven data sources as CriarNovoRelatorio, then shows the report through
        /// AbrirRelatorio instead of saving it.
        /// </summary>
        public void GerarRelatorio(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins, PisCofinsSetting pisCofinsSetting)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio("ApuracaoPisCofins.frx");
            // The dictionary is reset so a second preview from the same instance does not throw on
            // duplicate keys.
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = pisCofinsSetting.EntidadeId;
            entidade.GetByKey();

            var cabecalhoRelatorio = new CabecalhoRelatorio()
            {
                Contribuinte = entidade.NomeFantasia,
                Cnpj = entidade.CNPJ,
                DataInicio = pisCofinsSetting.DataInicial,
                DataFim = pisCofinsSetting.DataFinal,
                Regime = ObterRegime(pisCofinsSetting)
            };

            var cabecalhoRelatorioList = new List<CabecalhoRelatorio>();
            cabecalhoRelatorioList.Add(cabecalhoRelatorio);
            _dadosDoRelatorio.Add("CabecalhoPisCofins", cabecalhoRelatorioList);
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscais", ObterDetalhesRelatorioRegistrosFiscais(ApuracaoPisCofins));
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscaisPorRegistro", ObterDetalhesRelatorioRegistrosFiscaisPorRegistro(ApuracaoPisCofins));
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoPis", ObterConsolidacaoContribuicaoPeriodoPis(pisCofinsSetting));
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoCofins", ObterConsolidacaoContribuicaoPeriodoCofins(pisCofinsSetting));

            DefinirDemostracaoCreditos(pisCofinsSetting);
            _dadosDoRelatorio.Add("DemostracaoCreditosCabecalho", _demostracaoCreditosCabecalhoList);
            _dadosDoRelatorio.Add("DemostracaoCreditosLinha", _demostracaoCreditosLinhaList);
            // AbrirRelatorio disposes the Report it creates, so nothing from this preview is kept
            // on the instance apart from _dadosDoRelatorio and the credit lists.
            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Exports the report to PDF. When caminhoPdf is null or empty, the user is asked for a
        /// path, and the method stops if none is given.
        /// </summary>
        public void GerarPdf(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins, PisCofinsSetting pisCofinsSetting, string caminhoPdf = null)
        {
            var servicoGerarPdf = new ServicoGerarPDFRelatorio();
            var pdfFilePath = caminhoPdf;

            // The target path is resolved before any template or database work, so when no path is
            // chosen, nothing is read or queried.
            if (string.IsNullOrEmpty(pdfFilePath))
            {
                pdfFilePath = servicoGerarPdf.SolicitarCaminhoPdf("ApuracaoPisCofins.pdf");

                // An empty or null answer from SolicitarCaminhoPdf ends the method silently,
                // without building data or writing a file.
                if (string.IsNullOrEmpty(pdfFilePath))
                {
                    return;
                }
            }

            // From here the steps match GerarRelatorio, and the finished dictionary goes to
            // ServicoGerarPDFRelatorio instead of a preview.
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio("ApuracaoPisCofins.frx");
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = pisCofinsSetting.EntidadeId;
            entidade.GetByKey();

            var cabecalhoRelatorio = new CabecalhoRelatorio()
            {
                Contribuinte = entidade.NomeFantasia,
                Cnpj = entidade.CNPJ,
                DataInicio = pisCofinsSetting.DataInicial,
                DataFim = pisCofinsSetting.DataFinal,
                Regime = ObterRegime(pisCofinsSetting)
            };

            var cabecalhoRelatorioList = new List<CabecalhoRelatorio>();
            cabecalhoRelatorioList.Add(cabecalhoRelatorio);
            _dadosDoRelatorio.Add("CabecalhoPisCofins", cabecalhoRelatorioList);
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscais", ObterDetalhesRelatorioRegistrosFiscais(ApuracaoPisCofins));
            _dadosDoRelatorio.Add("DetalhesRelatorioRegistrosFiscaisPorRegistro", ObterDetalhesRelatorioRegistrosFiscaisPorRegistro(ApuracaoPisCofins));
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoPis", ObterConsolidacaoContribuicaoPeriodoPis(pisCofinsSetting));
            _dadosDoRelatorio.Add("ConsolidacaoContribuicaoPeriodoCofins", ObterConsolidacaoContribuicaoPeriodoCofins(pisCofinsSetting));

            // The credit lists must be rebuilt before they are added, or the export would use
            // whatever lists an earlier call left in the fields.
            DefinirDemostracaoCreditos(pisCofinsSetting);
            _dadosDoRelatorio.Add("DemostracaoCreditosCabecalho", _demostracaoCreditosCabecalhoList);
            _dadosDoRelatorio.Add("DemostracaoCreditosLinha", _demostracaoCreditosLinhaList);

            // The template stream, data, chosen path and a default file name are handed to the
            // export service, which does the writing.
            servicoGerarPdf.ExportarParaPdf(bytesDoArquivoDoRelatorio, _dadosDoRelatorio, pdfFilePath, "ApuracaoPisCofins.pdf");
        }


        /// <summary>
        /// Loads the template, registers and enables each data source, prepares the report, and
        /// shows it. The Report is disposed when the using block ends. The variaveis parameter is
        /// not read.
        /// </summary>
        public void AbrirRelatorio(
            MemoryStream bytesDoArquivoDoRelatorio,
            Dictionary<string, IEnumerable> dadosDoRelatorio,
            Dictionary<string, object> variaveis = null
            )
        {
            using (var Relatorio = new Report())
            {
                Relatorio.Load(bytesDoArquivoDoRelatorio);
                foreach (var item in dadosDoRelatorio)
                {
                    // A null list is replaced by an empty string before registering. Because the
                    // string has no characters, the source is registered with no rows.
                    Relatorio.RegisterData(item.Value ?? string.Empty, item.Key);
                }

                foreach (var item in dadosDoRelatorio)
                {
                    // Each registered name is looked up and enabled, so the template can bind
                    // every source that was registered.
                    Relatorio.GetDataSource(item.Key).Enabled = true;
                }

                // The report is prepared before Show, so the preview displays the filled pages.
                Relatorio.Prepare();
                Relatorio.Show();
            }
        }

        /// <summary>
        /// Totals the fiscal rows by CST and operation indicator. Only rows whose CSTPIS appears in
        /// the list matching their IndOper are kept: CstPisCofinsEntradas for "0" and
        /// CstPisCofinsSaidas for "1". Rows with any other IndOper, or a CST outside its list, are
        /// left out.
        /// </summary>
        private List<DetalhesRelatorioRegistrosFiscais> ObterDetalhesRelatorioRegistrosFiscais(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins)
        {
            var detalhesRelatorioRegistrosFiscaisList = new List<DetalhesRelatorioRegistrosFiscais>();

            // IndOper "1" is paired with CstPisCofinsSaidas, so a row with IndOper "1" and CSTPIS
            // "50" is dropped.
            var apuracaoSaida = ApuracaoPisCofins.Where(c => c.IndOper == "1" && CstPisCofinsSaidas.Contains(c.CSTPIS)).ToList();

            var apuracoes = ApuracaoPisCofins.Where(c => c.IndOper == "0" && CstPisCofinsEntradas.Contains(c.CSTPIS)).ToList();
            // The outbound rows are added after the inbound ones. Grouping and the final sort make
            // this order irrelevant to the output.
            apuracoes.AddRange(apuracaoSaida);

            // The grouping key is the pair CSTPIS plus IndOper, so the same CST under both
            // indicators would produce two rows.
            foreach (var apuracao in apuracoes.GroupBy(c => new { c.CSTPIS, c.IndOper }))
            {
                // ValorTotalItem counts only TipoApuracao 3 rows for IndOper "0" and only
                // TipoApuracao 1 rows for "1". The bases and values sum every row in the group.
                // For example, an outbound group with a TipoApuracao 1 row of receita 100 and a
                // TipoApuracao 2 row of receita 100 gets ValorTotalItem 100, not 200.
                var detalhesRelatorioRegistrosFiscais = new DetalhesRelatorioRegistrosFiscais
                {
                    Cst = apuracao.Key.CSTPIS,
                    IndOper = apuracao.Key.IndOper,
                    ValorTotalItem = apuracao.Key.IndOper == "0"
                        ? apuracao.Where(c => c.TipoApuracao == 3).Sum(c => c.ValorReceitaBruta)
                        : apuracao.Where(c => c.TipoApuracao == 1).Sum(c => c.ValorReceitaBruta),
                    BaseCalculoPis = apuracao.Sum(c => c.BasePIS),
                    BaseCalculoCofins = apuracao.Sum(c => c.BaseCOFINS),
                    ValorPis = apuracao.Sum(c => c.ValorPIS),
                    ValorCofins = apuracao.Sum(c => c.ValorCOFINS)
                };
                detalhesRelatorioRegistrosFiscaisList.Add(detalhesRelatorioRegistrosFiscais);
            }

            // The sort is by the CST string, so "01" through "49" come before "50" and up. An
            // empty input gives an empty list.
            return detalhesRelatorioRegistrosFiscaisList.OrderBy(c => c.Cst).ToList();
        }

        /// <summary>
        /// Breaks outbound rows down by register and rates. The PIS side comes from TipoApuracao 1
        /// rows with CSTPIS in CstPisCofinsPorRegistro, grouped by CST, register, AliqPIS,
        /// AliqPisValor and AliqCOFINS. The COFINS side is looked up separately for each group.
        /// </summary>
        private List<DetalhesRelatorioRegistrosFiscais> ObterDetalhesRelatorioRegistrosFiscaisPorRegistro(List<ApuracaoPisCofinsContrib> ApuracaoPisCofins)
        {
            // Rows with TipoApuracao other than 1 are excluded here, so the PIS sums never include
            // COFINS-side rows.
            var apuracoesPorRegistro = ApuracaoPisCofins
                .Where(c => c.IndOper == "1" && CstPisCofinsPorRegistro.Contains(c.CSTPIS) && c.TipoApuracao == 1)
                .GroupBy(c => new { c.CSTPIS, c.AliqPIS, c.Registro, c.AliqPisValor, c.AliqCOFINS });

            var detalhesRelatorioRegistrosFiscaisList = new List<DetalhesRelatorioRegistrosFiscais>();

            foreach (var apuracao in apuracoesPorRegistro)
            {
                // COFINS figures come from TipoApuracao 2 rows with the same Registro and
                // AliqCOFINS whose CSTCOFINS equals the group's CSTPIS. These rows are searched in
                // the full input, without the IndOper filter. If no row matches, both COFINS sums
                // are 0.
                var apuracoesCofins = ApuracaoPisCofins.Where(c => c.TipoApuracao == 2 && c.Registro == apuracao.Key.Registro && c.CSTCOFINS == apuracao.Key.CSTPIS && c.AliqCOFINS == apuracao.Key.AliqCOFINS).ToList();

                // IndOper is fixed to "1" because the grouping only admits outbound rows.
                // AliquotaCofins comes from the group key, even when no COFINS row was found.
                var detalhesRelatorioRegistrosFiscais = new DetalhesRelatorioRegistrosFiscais
                {
                    Cst = apuracao.Key.CSTPIS,
                    IndOper = "1",
                    ValorTotalItem = apuracao.Sum(c => c.ValorReceitaBruta),
                    BaseCalculoPis = apuracao.Sum(c => c.BasePIS),
                    ValorPis = apuracao.Sum(c => c.ValorPIS),
                    Registro = apuracao.Key.Registro,
                    AliquotaPis = apuracao.Key.AliqPIS,
                    BaseCalculoCofins = apuracoesCofins.Sum(c => c.BaseCOFINS),
                    AliquotaCofins = apuracao.Key.AliqCOFINS,
                    ValorCofins = apuracoesCofins.Sum(c => c.ValorCOFINS)
                };

                detalhesRelatorioRegistrosFiscaisList.Add(detalhesRelatorioRegistrosFiscais);
            }

            // Rows are ordered by register and then by CST, both compared as strings.
            return detalhesRelatorioRegistrosFiscaisList.OrderBy(x => x.Registro).ThenBy(x => x.Cst).ThenBy(x => x.Registro).ToList();
        }

        /// <summary>
        /// Turns each M200 register returned for the settings into one consolidation row. If no
        /// registers are returned, the list is empty.
        /// </summary>
        private List<ConsolidacaoContribuicaoPeriodo> ObterConsolidacaoContribuicaoPeriodoPis(PisCofinsSetting pisCofinsSetting)
        {
            var consolidacaoContribuicaoPeridos = new List<ConsolidacaoContribuicaoPeriodo>();

            // ObterRegistrosM200 is called once, and its results are read in the order the service
            // returns them.
            foreach (var registroM200 in _pisCofinsServico.ObterRegistrosM200(pisCofinsSetting))
            {
                // The scalar totals are copied from the register. Each ContribuicaoN field sums
                // the M210 children with one contribution code. A code with no M210 children gives
                // 0, and M210 children with codes outside these thirteen are not counted in any
                // ContribuicaoN field.
                var consolidacaoContribuicaoPeriodo = new ConsolidacaoContribuicaoPeriodo()
                {
                    ValorTotalContribuicaoNaoAcumulativaPeriodo = registroM200.ValorContribNaoCumulativa,
                    ValorCreditoDescontoApuradoEscrituracao = registroM200.ValorCreditoDescontadoPeriodoProprio,
                    ValorCreditoDescontadoApuradoPeriodoAnterior = registroM200.ValorCreditoDescontadoPeriodoAnterior,
                    ValorTotalContribuicaoNaoCumutavidaDevida = registroM200.ValorContribNaoCumulativaDevida,
                    ValorTotalContribuicaoNaoCumulativaRetidaFonte = registroM200.ValorRetidoFontePeriodoNaoCumulativo,
                    OutrasDeducoesRegimeNaoAcumulativo = registroM200.ValorOutrasDeducoesCumulativo,
                    ValorContruicaoNaoCumulativoRecolherPagar = registroM200.ValorContribNaoCumulativaRecolherPagar,
                    ValorTotalContriuicaoCumulativaPeriodo = registroM200.ValorTotalContribCumulativaPeriodo,
                    ValorContribuicaoCumulativaRetidaFonteDeduzidoPeriodo = registroM200.ValorRetidoFontePeriodoCumulativo,
                    OutrasDeducoesRegimeCumulativoPeriodo = registroM200.ValorOutrasDeducoesCumulativo,
                    ValorContribuicaoCumulativaRecolherPagar = registroM200.ValorContribCumulativaRecolherPagar,
                    ValotTotalContribuicaoRecolherPagarPeriodo = registroM200.ValorTotalContribRecolherPagar,

                    Contribuicao1 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao2 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao3 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao4 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAtividadeImobiliária).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao31 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao32 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao51 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao52 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao53 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao54 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao71 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao72 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao99 = registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoPISPasepFolhaSalarios).Sum(c => c.ValorTotalContribuicao)
                };

                // Rows are added in register order, without sorting or merging, so two M200
                // registers give two rows.
                consolidacaoContribuicaoPeridos.Add(consolidacaoContribuicaoPeriodo);
            }

            return consolidacaoContribuicaoPeridos;
        }

        /// <summary>
        /// Mirrors the PIS consolidation with M600 registers and their M610 children. It uses the
        /// same ConsolidacaoContribuicaoPeriodo shape and the same contribution-code constants, so
        /// the template can lay out both identically.
        /// </summary>
        private List<ConsolidacaoContribuicaoPeriodo> ObterConsolidacaoContribuicaoPeriodoCofins(PisCofinsSetting pisCofinsSetting)
        {
            var consolidacaoContribuicaoPeridos = new List<ConsolidacaoContribuicaoPeriodo>();

            // ObterRegistrosM600 is read once, with one output row per register, in the order
            // returned.
            foreach (var registroM600 in _pisCofinsServico.ObterRegistrosM600(pisCofinsSetting))
            {
                var consolidacaoContribuicaoPeriodo = new ConsolidacaoContribuicaoPeriodo()
                {
                    ValorTotalContribuicaoNaoAcumulativaPeriodo = registroM600.ValorContribNaoCumulativa,
                    ValorCreditoDescontoApuradoEscrituracao = registroM600.ValorCreditoDescontadoPeriodoProprio,
                    ValorCreditoDescontadoApuradoPeriodoAnterior = registroM600.ValorCreditoDescontadoPeriodoAnterior,
                    ValorTotalContribuicaoNaoCumutavidaDevida = registroM600.ValorContribNaoCumulativaDevida,
                    ValorTotalContribuicaoNaoCumulativaRetidaFonte = registroM600.ValorRetidoFontePeriodoNaoCumulativo,
                    OutrasDeducoesRegimeNaoAcumulativo = registroM600.ValorOutrasDeducoesCumulativo,
                    ValorContruicaoNaoCumulativoRecolherPagar = registroM600.ValorContribNaoCumulativaRecolherPagar,
                    ValorTotalContriuicaoCumulativaPeriodo = registroM600.ValorTotalContribCumulativaPeriodo,
                    ValorContribuicaoCumulativaRetidaFonteDeduzidoPeriodo = registroM600.ValorRetidoFontePeriodoCumulativo,
                    OutrasDeducoesRegimeCumulativoPeriodo = registroM600.ValorOutrasDeducoesCumulativo,
                    ValorContribuicaoCumulativaRecolherPagar = registroM600.ValorContribCumulativaRecolherPagar,
                    ValotTotalContribuicaoRecolherPagarPeriodo = registroM600.ValorTotalContribRecolherPagar,

                    Contribuicao1 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao2 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao3 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao4 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAtividadeImobiliária).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao31 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao32 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao51 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao52 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao53 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao54 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao71 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao72 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa).Sum(c => c.ValorTotalContribuicao),
                    Contribuicao99 = registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoPISPasepFolhaSalarios).Sum(c => c.ValorTotalContribuicao)
                };

                consolidacaoContribuicaoPeridos.Add(consolidacaoContribuicaoPeriodo);
            }

            return consolidacaoContribuicaoPeridos;
        }

        /// <summary>
        /// Fills the two credit lists used by both credit data sources. Each M100 credit type is
        /// paired with an M500 of the same type. A header is built from each pair, and lines are
        /// built from their M105 and M505 children that share a base code.
        /// </summary>
        private void DefinirDemostracaoCreditos(PisCofinsSetting pisCofinsSetting)
        {
            // Both lists are replaced instead of cleared, so a list added to an earlier dictionary
            // keeps its earlier rows.
            _demostracaoCreditosCabecalhoList = new List<DemostracaoCreditosCabecalho>();
            _demostracaoCreditosLinhaList = new List<DemostracaoCreditosLinha>();
            var registrosM100List = _pisCofinsServico.ObterRegistrosM100(pisCofinsSetting);
            var registrosM500List = _pisCofinsServico.ObterRegistrosM500(pisCofinsSetting);

            // The child registers must be loaded before the loop, because the lines are built from
            // RegistrosM105 and RegistrosM505.
            registrosM100List.ForEach(c => c.CarregarRegistros105());
            registrosM500List.ForEach(c => c.CarregarRegistro505());

            // Headers come out ordered by TipoCredito. That order also sets the order of the
            // lines, which are appended per header.
            foreach (var registroM100 in registrosM100List.OrderBy(c => c.TipoCredito))
            {
                // Only the first M500 with the same credit type is used, so a second M500 of that
                // type is never read.
                var registroM500 = registrosM500List.Where(c => c.TipoCredito == registroM100.TipoCredito).FirstOrDefault();

                // An M100 with no matching M500 gives neither a header nor lines, and an M500 with
                // no matching M100 is never visited.
                if (registroM500 != null)
                {
                    // The credit type text comes from a TipoCredito lookup. Its ID is the
                    // register's TipoCredito converted to int and cast to TipoCreditoEnum.
                    var tipoCredito = DBTaxOne.CreateObject<TipoCredito>();
                    tipoCredito.ID = (TipoCreditoEnum)registroM100.TipoCredito.To<int>();
                    tipoCredito.GetByKey();
                    // Each pair of fields puts the PIS figure from M100 beside the COFINS figure
                    // from M500 for the same credit type.
                    DemostracaoCreditosCabecalho demostracaoCreditosCabecalho = new DemostracaoCreditosCabecalho
                    {
                        CodigoTipoCredito = registroM100.TipoCredito,
                        DescricaoTipoCredito = tipoCredito.Description,
                        BaseCalculoPis = registroM100.ValorBaseCalculo,
                        BaseCalculoCofins = registroM500.ValorBaseCalculo,
                        BaseCalculoQuantidadePis = registroM100.QuantidadeBaseCalculo,
                        BaseCalculoQuantidadeCofins = registroM500.QuantidadeBaseCalculo,
                        AliquotaPis = registroM100.PercentualAliquota,
                        AliquotaCofins = registroM500.PercentualAliquota,
                        ValorTotalCreditoApuradoPis = registroM100.ValorCreditoApurado,
                        ValorTotalCreditoApuradoCofins = registroM500.ValorCreditoApurado,
                        ValorTotalAjustesAcrescimoPis = registroM100.ValorAjusteAcrescimo,
                        ValorTotalAjustesAcrescimoCofins = registroM500.ValorAjusteAcrescimo,
                        ValorTotalAjustesReducaoPis = registroM100.ValorAjusteReducao,
                        ValorTotalAjustesRecucaoCofins = registroM500.ValorAjusteReducao,
                        ValorTotalCreditoDisponivelPis = registroM100.ValorCreditoDisponivel,
                        ValorTotalCreditoDisponivelCofins = registroM500.ValorCreditoDisponivel,
                        ValorCreditoDisponivelDescontadoApuracaoPis = registroM100.ValorCreditoDescontado,
                        ValorCreditoDisponivelDescontadoApuracaoCofins = registroM500.ValorCreditoDescontado,
                        SalcoCreditoPeriodosFuturosPis = registroM100.SaldoCreditos,
                        SalcoCreditoPeriodosFuturosCofins = registroM500.SaldoCreditos,
                    };

                    // The header is added before its lines, and the lines link back to it only
                    // through TipoCredito.
                    _demostracaoCreditosCabecalhoList.Add(demostracaoCreditosCabecalho);

                    // Lines follow the M105 base codes in ascending order.
                    foreach (var registroM105 in registroM100.RegistrosM105.OrderBy(c => c.CodigoBaseCalculoCredito))
                    {
                        // Only the first M505 with the same base code is used.
                        var registroM505 = registroM500.RegistrosM505.Where(c => c.CodigoBaseCalculoCredito == registroM105.CodigoBaseCalculoCredito).FirstOrDefault();

                        // An M105 without a matching M505 gives no line. M505 children without a
                        // matching M105 are never visited.
                        if (registroM505 == null) continue;
                        // Descricao joins the base code and the M105 description with a hyphen.
                        // For example, code "01" and description "X" give "01-X".
                        DemostracaoCreditosLinha demostracaoCreditosLinha = new DemostracaoCreditosLinha
                        {
                            TipoCredito = registroM100.TipoCredito,
                            Descricao = registroM105.CodigoBaseCalculoCredito + "-" + registroM105.DescricaoCredito,
                            ValorPis = registroM105.ValorTotalBaseCalculo,
                            ValorCofins = registroM505.ValorTotalBaseCalculo,
                        };
                        _demostracaoCreditosLinhaList.Add(demostracaoCreditosLinha);
                    }
                }
            }
        }

        /// <summary>
        /// CST codes accepted for IndOper "1" rows in the totals by CST.
        /// </summary>
        public static readonly string[] CstPisCofinsSaidas = { "01", "02", "03", "05", "06", "49" };
        /// <summary>
        /// CST codes accepted for IndOper "0" rows in the totals by CST.
        /// </summary>
        public static readonly string[] CstPisCofinsEntradas = { "50", "51", "52", "53", "54", "55", "56", "57", "58", "59", "60" };
        /// <summary>
        /// CST codes accepted for the outbound breakdown by register. This is a separate list from
        /// CstPisCofinsSaidas, and the two differ.
        /// </summary>
        public static readonly string[] CstPisCofinsPorRegistro = { "01", "02", "03", "05", "06", "07", "08", "09" };
        /// <summary>
        /// Credit header rows, replaced on each call to DefinirDemostracaoCreditos and registered
        /// as "DemostracaoCreditosCabecalho".
        /// </summary>
        private List<DemostracaoCreditosCabecalho> _demostracaoCreditosCabecalhoList { get; set; } = new List<DemostracaoCreditosCabecalho>();
        private List<DemostracaoCreditosLinha> _demostracaoCreditosLinhaList { get; set; } = new List<DemostracaoCreditosLinha>();
        /// <summary>
        /// Source of the M100, M200, M500 and M600 registers, created once for each instance of
        /// this service.
        /// </summary>
        private PisCofinsServico _pisCofinsServico = new PisCofinsServico();
    }
}
