/*
 * Builds the data for a report on changes in equity from a BacenApuracao and feeds it to a
 * FastReport template loaded by ObterArquivoRelatorio. Each public entry point fills
 * _dadosDoRelatorio with a one-item header list and a list of account lines. It then registers and
 * enables each entry as a data source, prepares the report, and either saves an editable template,
 * shows a preview or exports a PDF. The header's four previous-date labels and each line's four
 * previous values come from the same sorted list of distinct base dates, so header slot i labels
 * value i of every line.
 */
using FastReport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.EFDContribuicoes.Relatorios;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public class RelatorioDemostracaoDasMutacoesDoPatrimonioServico : RelatorioServico
    {
        /// <summary>
        /// Keyed by the name each list is registered under; every public builder replaces it, and
        /// CrirNovoRelatorioParaDesenhar reads it instead of taking it as an argument, so it must
        /// be filled first.
        /// </summary>
        private Dictionary<string, System.Collections.IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "RelatorioDemostracaoDasMutacoesDoPatrimonio.frx";

        public string CriarNovoRelatorio()
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);
            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            // One default header and one default line give the template data sources with the
            // right names and fields, so it can be laid out without a real apuração.
            var cabecalhoRelatorio = new List<CabecalhoDemostracaoDasMutacoesDoPatrimonio> { new CabecalhoDemostracaoDasMutacoesDoPatrimonio() };
            var linhasDemonstrativo = new List<LinhaDemostracaoDasMutacoesDoPatrimonio> { new LinhaDemostracaoDasMutacoesDoPatrimonio() };

            _dadosDoRelatorio.Add(nameof(CabecalhoDemostracaoDasMutacoesDoPatrimonio), cabecalhoRelatorio);
            _dadosDoRelatorio.Add(nameof(LinhaDemostracaoDasMutacoesDoPatrimonio), linhasDemonstrativo);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// Loads the template, registers every entry of _dadosDoRelatorio, then looks each source
        /// up by the same key and enables it, prepares, and saves the template to a temporary path
        /// that it returns.
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> variaveis = null)
        {
            var report = new Report();
            report.Load(bytesDoArquivoDoRelatorio);

            foreach (var item in _dadosDoRelatorio)
            {
                report.RegisterData(item.Value, item.Key);
            }

            foreach (var parametro in _dadosDoRelatorio)
            {
                report.GetDataSource(parametro.Key).Enabled = true;
            }

            report.Report.Prepare();

            // GetTempFileName creates an empty .tmp file; the template is saved under that name
            // with .tmp replaced by .frx.
            var path = Path.GetTempFileName().Replace(".tmp", ".frx");
            report.Save(path);

            return path;
        }

        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();
            _dadosDoRelatorio.Add(nameof(CabecalhoDemostracaoDasMutacoesDoPatrimonio), ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add(nameof(LinhaDemostracaoDasMutacoesDoPatrimonio), ObterLinhasDemonstracoesDasMutacoesDoPatrimonio(bacenApuracao));

            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Collects the distinct DataBase values of all related records and orders them by their
        /// parsed DateTime, not by their formatted text. The first four fill DataAnterior through
        /// DataAnteriorQuatro, and empty slots get an empty string. For example, three dates leave
        /// DataAnteriorQuatro empty, and a fifth or later date is not shown.
        /// </summary>
        private List<CabecalhoDemostracaoDasMutacoesDoPatrimonio> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(bacenApuracao.EntidadeId, nameof(Entidade));
            var listaDatasFormatadaSalvas = bacenApuracao.DemonstracoesDasMutacoesDoPatrimonio
                .SelectMany(x => x.DemonstracoesDasMutacoesDosPatrimoniosRelacionados)
                .Select(y => y.DataBase)
                .Distinct()
                .Select(data => new
                {
                    TextoFormatado = data.FormatarDataBacen(),
                    Data = data.FormatarDataBacenToDateTime()
                })
                .OrderBy(x => x.Data)
                .Select(x => x.TextoFormatado)
                .ToList();

            // DataAtual comes from DataFinal as month and four-digit year and does not depend on
            // the saved base dates.
            var result = new CabecalhoDemostracaoDasMutacoesDoPatrimonio
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = listaDatasFormatadaSalvas?.Count > 0 ? listaDatasFormatadaSalvas[0] : string.Empty,
                DataAnteriorDois = listaDatasFormatadaSalvas?.Count > 1 ? listaDatasFormatadaSalvas[1] : string.Empty,
                DataAnteriorTres = listaDatasFormatadaSalvas?.Count > 2 ? listaDatasFormatadaSalvas[2] : string.Empty,
                DataAnteriorQuatro = listaDatasFormatadaSalvas?.Count > 3 ? listaDatasFormatadaSalvas[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy")
            };

            return new List<CabecalhoDemostracaoDasMutacoesDoPatrimonio> { result };
        }

        /// <summary>
        /// Builds one line per record, in the collection's order; datasAnteriores is sorted exactly
        /// as in ObterCabecalhoRelatorio but keeps the raw DataBase values so they can be matched
        /// against each record.
        /// </summary>
        private List<LinhaDemostracaoDasMutacoesDoPatrimonio> ObterLinhasDemonstracoesDasMutacoesDoPatrimonio(BacenApuracao bacenApuracao)
        {
            var result = new List<LinhaDemostracaoDasMutacoesDoPatrimonio>();

            var datasAnteriores = bacenApuracao.DemonstracoesDasMutacoesDoPatrimonio
                .SelectMany(x => x.DemonstracoesDasMutacoesDosPatrimoniosRelacionados)
                .Select(y => y.DataBase).Distinct()
                .OrderBy(data => data.FormatarDataBacenToDateTime()).ToList();

            foreach (var demonstracaoDasMutacoesDoPatrimonio in bacenApuracao.DemonstracoesDasMutacoesDoPatrimonio)
            {
                // Aligns this record's related entries to the shared dates by position, with null
                // where it has none for a date; for a duplicated date FirstOrDefault keeps the
                // first. With dates [A, B, C] and entries only for A and C, the list is [a, null,
                // c]: Anterior is a.Valor, Dois is 0, Tres is c.Valor, Quatro is 0 since index 3
                // is past the end.
                var relacionados = datasAnteriores
                    .Select(data => demonstracaoDasMutacoesDoPatrimonio.DemonstracoesDasMutacoesDosPatrimoniosRelacionados.FirstOrDefault(r => Equals(r.DataBase, data)))
                    .ToList();

                var linha = new LinhaDemostracaoDasMutacoesDoPatrimonio
                {
                    CodigoConta = demonstracaoDasMutacoesDoPatrimonio.CodigoConta,
                    DescricaoConta = demonstracaoDasMutacoesDoPatrimonio.DescricaoConta,
                    Nivel = demonstracaoDasMutacoesDoPatrimonio.Nivel,
                    ContaPai = demonstracaoDasMutacoesDoPatrimonio.ContaPai,
                    ValorIndividualizadoAtual = demonstracaoDasMutacoesDoPatrimonio.DMPValorDtBase1Apresentado,
                    ValorIndividualizadoAnterior = ObterValoresAnteriores(relacionados, 0),
                    ValorIndividualizadoAnteriorDois = ObterValoresAnteriores(relacionados, 1),
                    ValorIndividualizadoAnteriorTres = ObterValoresAnteriores(relacionados, 2),
                    ValorIndividualizadoAnteriorQuatro = ObterValoresAnteriores(relacionados, 3),
                    NaturezaConta = demonstracaoDasMutacoesDoPatrimonio.NaturezaConta,
                    TipoConta = demonstracaoDasMutacoesDoPatrimonio.TipoConta,
                    Ordem = demonstracaoDasMutacoesDoPatrimonio.Ordem,
                    Notas = demonstracaoDasMutacoesDoPatrimonio.Notas,
                    IdNotas = demonstracaoDasMutacoesDoPatrimonio.IdNotas
                };

                result.Add(linha);
            }

            return result;
        }

        /// <summary>
        /// Both a short list and a gap for a date read as zero, so a missing value never throws
        /// here.
        /// </summary>
        private decimal ObterValoresAnteriores(List<DemonstracaoDasMutacoesDoPatrimonioRelacionado> demonstracaoDasMutacoesDoPatrimonioRelacionado, int index)
        {
            if (demonstracaoDasMutacoesDoPatrimonioRelacionado.Count <= index || demonstracaoDasMutacoesDoPatrimonioRelacionado[index] == null)
            {
                return decimal.Zero;
            }

            return demonstracaoDasMutacoesDoPatrimonioRelacionado[index].Valor;
        }

        /// <summary>
        /// Null entries are registered as an empty string; the Report is disposed once Show
        /// returns.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> dadosDoRelatorio)
        {
            using (var report = new Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);

                foreach (var item in dadosDoRelatorio)
                {
                    report.RegisterData(item.Value ?? string.Empty, item.Key);
                }

                foreach (var parametro in dadosDoRelatorio)
                {
                    report.GetDataSource(parametro.Key).Enabled = true;
                }

                report.Prepare();
                report.Show();
            }
        }

        /// <summary>
        /// Builds the same data as GerarRelatorio but exports the prepared report to a PDF in the
        /// temp folder and returns its path instead of showing it.
        /// </summary>
        public string CriarRelatorioTemporario(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();
            _dadosDoRelatorio.Add(nameof(CabecalhoDemostracaoDasMutacoesDoPatrimonio), ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add(nameof(LinhaDemostracaoDasMutacoesDoPatrimonio), ObterLinhasDemonstracoesDasMutacoesDoPatrimonio(bacenApuracao));

            using (var report = new Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);

                foreach (var item in _dadosDoRelatorio)
                {
                    report.RegisterData(item.Value, item.Key);
                }

                foreach (var parametro in _dadosDoRelatorio)
                {
                    report.GetDataSource(parametro.Key).Enabled = true;
                }

                report.Report.Prepare();

                // The hhmmss format uses the 12-hour clock hour, so the name carries only the time
                // of day to the second.
                var path = Path.Combine(Path.GetTempPath(), $"demonstracaoDasMutacoesDoPatrimonio{DateTime.Now:hhmmss}.pdf");

                FastReport.Export.Pdf.PDFExport pdfExport = new FastReport.Export.Pdf.PDFExport();
                pdfExport.OpenAfterExport = false;
                pdfExport.Export(report, path);

                return path;
            }
        }
    }
}
