/*
 * Produces the income statement with FastReport from a BacenApuracao, as a preview window, a PDF
 * in the temp folder, or an .frx template holding placeholder rows. The three builder methods load
 * RelatorioDemonstracaoResultado.frx, store one header row and the account lines in
 * _dadosDoRelatorio, then register, enable and prepare those sources. Header labels and line
 * values share one chronologically sorted list of distinct base dates, so a value's position
 * matches its label's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FastReport;
using FastReport.Export.Pdf;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.EFDContribuicoes.Relatorios;
using TaxOne.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    /// <summary>
    /// ObterArquivoRelatorio is not declared in this class, so it is inherited from
    /// RelatorioServico.
    /// </summary>
    public class RelatorioDemonstracaoResultadoServico : RelatorioServico
    {
        /// <summary>
        /// Holds each data-source name with its rows. CriarNovoRelatorio, GerarRelatorio and
        /// CriarRelatorioTemporario overwrite it, and CrirNovoRelatorioParaDesenhar depends on it
        /// already being set.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "RelatorioDemonstracaoResultado.frx";

        /// <summary>
        /// A single empty header and a single empty line are enough to create both data sources
        /// with their fields, without touching any calculation.
        /// </summary>
        public string CriarNovoRelatorio()
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            var engenhariaCabecalho = new List<CabecalhoDemonstracaoResultado> { new CabecalhoDemonstracaoResultado() };
            var engenhariaLinha = new List<LinhaDemonstracaoResultado> { new LinhaDemonstracaoResultado() };

            _dadosDoRelatorio.Add("CabecalhoDemonstracaoResultado", engenhariaCabecalho);
            _dadosDoRelatorio.Add("LinhaDemonstracaoResultado", engenhariaLinha);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// Works only from _dadosDoRelatorio: registers, enables and prepares, then saves to a temp
        /// path whose .tmp extension is replaced by .frx. Returns that path.
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> variaveis = null)
        {
            var report = new Report();

            report.Load(bytesDoArquivoDoRelatorio);
            foreach (var dadosDoRelatorio in _dadosDoRelatorio)
            {
                report.RegisterData(dadosDoRelatorio.Value, dadosDoRelatorio.Key);
            }

            foreach (var dadosDoRelatorio in _dadosDoRelatorio)
            {
                report.GetDataSource(dadosDoRelatorio.Key).Enabled = true;
            }

            report.Prepare();
            string path = Path.GetTempFileName().Replace(".tmp", ".frx");
            report.Save(path);

            return path;
        }

        /// <summary>
        /// Computes header and lines, then passes them to AbrirRelatorio to show the report.
        /// </summary>
        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            _dadosDoRelatorio.Add("CabecalhoDemonstracaoResultado", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaDemonstracaoResultado", ObterLinhasDemonstracaoResultado(bacenApuracao));
            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        private List<CabecalhoDemonstracaoResultado> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            // The uppercased trade name comes from the Entidade fetched by the calculation's
            // EntidadeId.
            Entidade entidade = DBTaxOne.GetByKey<Entidade>(bacenApuracao.EntidadeId, "Entidade");

            // Duplicates are removed on the raw DataBase values. Ordering by the parsed DateTime
            // keeps the labels chronological even when the formatted text would sort differently.
            var datasBases = bacenApuracao.DemonstracoesResultados
                .SelectMany(x => x.DemonstracoesResultadosRelacionados)
                .Select(y => y.DataBase)
                .Distinct()
                .Select(data => new { TextoFormatado = data.FormatarDataBacen(), Data = data.FormatarDataBacenToDateTime() })
                .OrderBy(x => x.Data)
                .Select(x => x.TextoFormatado)
                .ToList();

            // Only the first four sorted dates get labels; missing positions stay empty strings,
            // so a single date fills DataAnterior alone. DataAtual renders DataFinal as month and
            // four-digit year.
            var cabecalho = new CabecalhoDemonstracaoResultado
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = datasBases?.Count > 0 ? datasBases[0] : string.Empty,
                DataAnteriorDois = datasBases?.Count > 1 ? datasBases[1] : string.Empty,
                DataAnteriorTres = datasBases?.Count > 2 ? datasBases[2] : string.Empty,
                DataAnteriorQuatro = datasBases?.Count > 3 ? datasBases[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy")
            };

            return new List<CabecalhoDemonstracaoResultado> { cabecalho };
        }

        private List<LinhaDemonstracaoResultado> ObterLinhasDemonstracaoResultado(BacenApuracao bacenApuracao)
        {
            var demonstracoesResultado = new List<LinhaDemonstracaoResultado>();

            // Same distinct, ascending dates as the header, left unformatted so they can be
            // compared with each related entry's DataBase.
            var datasAnteriores = bacenApuracao.DemonstracoesResultados
                .SelectMany(x => x.DemonstracoesResultadosRelacionados)
                .Select(y => y.DataBase).Distinct()
                .OrderBy(data => data.FormatarDataBacenToDateTime()).ToList();

            foreach (DemonstracaoResultado demonstracaoResultado in bacenApuracao.DemonstracoesResultados)
            {
                // One slot per date, holding the account's entry for that date or null when
                // absent; the static Equals tolerates a null DataBase. Dates [D1, D2] with only a
                // D2 entry give [null, r2].
                var relacionados = datasAnteriores
                    .Select(data => demonstracaoResultado.DemonstracoesResultadosRelacionados.FirstOrDefault(r => Equals(r.DataBase, data)))
                    .ToList();

                // With that [null, r2] list, Anterior is zero, AnteriorDois is r2.Valor, and
                // AnteriorTres through AnteriorCinco are zero. Lines carry up to five prior
                // values, index 4 feeding AnteriorCinco, while the header labels four dates.
                var demonstracaoResultadoRelatorio = new LinhaDemonstracaoResultado
                {
                    CodigoConta = demonstracaoResultado.CodigoConta,
                    DescricaoConta = demonstracaoResultado.DescricaoConta,
                    Nivel = demonstracaoResultado.Nivel,
                    ContaPai = demonstracaoResultado.ContaPai,
                    ValorIndividualizadoAtual = demonstracaoResultado.DRValorDtBase1Apresentado,
                    ValorIndividualizadoAnterior = ObterValoresAnteriores(relacionados, 0),
                    ValorIndividualizadoAnteriorDois = ObterValoresAnteriores(relacionados, 1),
                    ValorIndividualizadoAnteriorTres = ObterValoresAnteriores(relacionados, 2),
                    ValorIndividualizadoAnteriorQuatro = ObterValoresAnteriores(relacionados, 3),
                    ValorIndividualizadoAnteriorCinco = ObterValoresAnteriores(relacionados, 4),
                    NaturezaConta = demonstracaoResultado.NaturezaConta,
                    TipoConta = demonstracaoResultado.TipoConta,
                    Ordem = demonstracaoResultado.Ordem,
                    Notas = demonstracaoResultado.Notas,
                    IdNotas = demonstracaoResultado.IdNotas
                };

                demonstracoesResultado.Add(demonstracaoResultadoRelatorio);
            }

            return demonstracoesResultado;
        }

        /// <summary>
        /// Zero stands in for a slot that is null or beyond the list, so short date lists never
        /// cause an index error.
        /// </summary>
        private decimal ObterValoresAnteriores(List<DemonstracaoResultadoRelacionado> demonstracaoResultados, int index)
        {
            if (demonstracaoResultados.Count <= index || demonstracaoResultados[index] == null)
            {
                return decimal.Zero;
            }

            return demonstracaoResultados[index].Valor;
        }

        /// <summary>
        /// Registers the given sources, substituting an empty string for a null value, enables each
        /// by name, prepares, and shows the preview. The report is disposed after Show returns.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> dadosDoRelatorio)
        {
            using (var report = new Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);
                foreach (var dadosDoRelatorioItem in dadosDoRelatorio)
                {
                    report.RegisterData(dadosDoRelatorioItem.Value ?? string.Empty, dadosDoRelatorioItem.Key);
                }

                foreach (var dadosDoRelatorioItem in dadosDoRelatorio)
                {
                    report.GetDataSource(dadosDoRelatorioItem.Key).Enabled = true;
                }

                report.Prepare();
                report.Show();
            }
        }

        /// <summary>
        /// Fills the same sources as GerarRelatorio, exports the prepared report to a PDF that is
        /// not opened, and returns its path.
        /// </summary>
        public string CriarRelatorioTemporario(BacenApuracao bacenApuracao)
        {
            MemoryStream bytesDoArquivoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            _dadosDoRelatorio.Add("CabecalhoDemonstracaoResultado", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaDemonstracaoResultado", ObterLinhasDemonstracaoResultado(bacenApuracao));

            using (var report = new Report())
            {
                report.Load(bytesDoArquivoRelatorio);
                foreach (var dadosDoRelatorioItem in _dadosDoRelatorio)
                {
                    report.RegisterData(dadosDoRelatorioItem.Value, dadosDoRelatorioItem.Key);
                }

                foreach (var dadosDoRelatorioItem in _dadosDoRelatorio)
                {
                    report.GetDataSource(dadosDoRelatorioItem.Key).Enabled = true;
                }

                report.Prepare();

                // The name uses 12-hour hhmmss, so at 14:05:09 the file is
                // demonstracaoResultado020509.pdf.
                var caminhoPdf = Path.Combine(Path.GetTempPath(), $"demonstracaoResultado{DateTime.Now:hhmmss}.pdf");

                var pdfExport = new PDFExport { OpenAfterExport = false };
                report.Export(pdfExport, caminhoPdf);

                return caminhoPdf;
            }
        }
    }
}
