/*
 * Produces a balance sheet summary from a BacenApuracao with a FastReport template, following the
 * same steps as the equity-changes report. It builds the _dadosDoRelatorio dictionary, registers
 * and enables each entry as a data source, prepares the report, and then saves a design template,
 * shows a preview or exports a PDF. The header carries up to four previous base dates, while each
 * line carries only the account's BPValorDtBase1 value. The preview registers all accounts as one
 * LinhaResumoDemonstrativo source; the PDF splits them into Ativos and Passivos sources by
 * NaturezaConta.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Relatorios;
using TaxOne.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public class ResumoBalancoPatrimonialServico : RelatorioServico
    {
        /// <summary>
        /// Replaced by each builder; CrirNovoRelatorioParaDesenhar reads it instead of a parameter,
        /// so CriarNovoRelatorio fills it first.
        /// </summary>
        private Dictionary<string, System.Collections.IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "ResumoBalancoPatrimonial.frx";

        public string CriarNovoRelatorio()
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);
            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            // Placeholder rows give the template data sources with the right names and fields for
            // design work.
            var cabecalhoRelatorio = new List<CabecalhoBalancoPatrimonial> { new CabecalhoBalancoPatrimonial() };
            var linhasDemonstrativo = new List<LinhaResumoDemonstrativo> { new LinhaResumoDemonstrativo() };

            _dadosDoRelatorio.Add(nameof(CabecalhoBalancoPatrimonial), cabecalhoRelatorio);
            _dadosDoRelatorio.Add(nameof(LinhaResumoDemonstrativo), linhasDemonstrativo);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> variaveis = null)
        {
            var report = new FastReport.Report();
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

            // Takes a newly created temp file name, swaps .tmp for .frx, saves the template there
            // and returns that path.
            var path = Path.GetTempFileName().Replace(".tmp", ".frx");
            report.Save(path);

            return path;
        }

        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();
            _dadosDoRelatorio.Add(nameof(CabecalhoBalancoPatrimonial), ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add(nameof(LinhaResumoDemonstrativo), ObterLinhasDemonstrativo(bacenApuracao));

            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Same header rule as the equity report: distinct DataBase values of all related balance
        /// records, sorted by parsed date, the first four in the DataAnterior fields, empty strings
        /// for missing slots, and DataAtual from DataFinal as MM/yyyy.
        /// </summary>
        private List<CabecalhoBalancoPatrimonial> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(bacenApuracao.EntidadeId, nameof(Entidade));
            var listaDatasFormatadaSalvas = bacenApuracao.BalancosPatrimoniais
                .SelectMany(x => x.BalancosPatrimoniaisRelacionados)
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

            var result = new CabecalhoBalancoPatrimonial
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = listaDatasFormatadaSalvas?.Count > 0 ? listaDatasFormatadaSalvas[0] : string.Empty,
                DataAnteriorDois = listaDatasFormatadaSalvas?.Count > 1 ? listaDatasFormatadaSalvas[1] : string.Empty,
                DataAnteriorTres = listaDatasFormatadaSalvas?.Count > 2 ? listaDatasFormatadaSalvas[2] : string.Empty,
                DataAnteriorQuatro = listaDatasFormatadaSalvas?.Count > 3 ? listaDatasFormatadaSalvas[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy")
            };

            return new List<CabecalhoBalancoPatrimonial> { result };
        }

        /// <summary>
        /// With naturezaConta null every balance record becomes a line; otherwise only records
        /// whose NaturezaConta equals it. Lines keep the collection's order and take only the
        /// BPValorDtBase1 value.
        /// </summary>
        private List<LinhaResumoDemonstrativo> ObterLinhasDemonstrativo(BacenApuracao bacenApuracao, int? naturezaConta = null)
        {
            var result = new List<LinhaResumoDemonstrativo>();

            foreach (var balancoPatrimonial in bacenApuracao.BalancosPatrimoniais.Where(c => naturezaConta == null || c.NaturezaConta == naturezaConta))
            {
                var linha = new LinhaResumoDemonstrativo
                {
                    ContaContabil = balancoPatrimonial.ContasContabil,
                    DescricaoConta = balancoPatrimonial.DescricaoConta,
                    Valor = balancoPatrimonial.BPValorDtBase1
                };
                result.Add(linha);
            }

            return result;
        }

        /// <summary>
        /// Same mapping as ObterLinhasDemonstrativo, fixed to records whose NaturezaConta equals 2.
        /// </summary>
        private List<LinhaResumoDemonstrativo> ObterPassivos(BacenApuracao bacenApuracao)
        {
            var result = new List<LinhaResumoDemonstrativo>();

            foreach (var balancoPatrimonial in bacenApuracao.BalancosPatrimoniais.Where(c => c.NaturezaConta == 2).ToList())
            {
                var linha = new LinhaResumoDemonstrativo
                {
                    ContaContabil = balancoPatrimonial.ContasContabil,
                    DescricaoConta = balancoPatrimonial.DescricaoConta,
                    Valor = balancoPatrimonial.BPValorDtBase1
                };
                result.Add(linha);
            }

            return result;
        }

        /// <summary>
        /// Null data entries are registered as an empty string; the report is disposed once Show
        /// returns.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> dadosDoRelatorio)
        {
            using (var report = new FastReport.Report())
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
        /// Unlike GerarRelatorio, registers the lines as Ativos, the records matching
        /// NaturezaSaldo.DEVEDORA, and Passivos, instead of one LinhaResumoDemonstrativo source,
        /// and returns the PDF as a byte array rather than a path.
        /// </summary>
        public byte[] CriarRelatorioTemporario(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();
            _dadosDoRelatorio.Add(nameof(CabecalhoBalancoPatrimonial), ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("Ativos", ObterLinhasDemonstrativo(bacenApuracao, (int)NaturezaSaldo.DEVEDORA));
            _dadosDoRelatorio.Add("Passivos", ObterPassivos(bacenApuracao));

            using (var report = new FastReport.Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);

                foreach (var item in _dadosDoRelatorio)
                {
                    report.RegisterData(item.Value ?? string.Empty, item.Key);
                }

                foreach (var parametro in _dadosDoRelatorio)
                {
                    report.GetDataSource(parametro.Key).Enabled = true;
                }

                report.Prepare();

                var path = Path.Combine(Path.GetTempPath(), $"balancoPatrimonial{DateTime.Now:hhmmss}.pdf");

                FastReport.Export.Pdf.PDFExport pdfExport = new FastReport.Export.Pdf.PDFExport();

                // The PDF is exported into a memory stream; ToArray copies its whole contents
                // regardless of the stream position, and the stream and report are disposed on
                // return.
                using (MemoryStream m = new MemoryStream())
                {
                    pdfExport.Export(report, m);
                    m.Flush();
                    return m.ToArray();
                }
            }
        }
    }
}
