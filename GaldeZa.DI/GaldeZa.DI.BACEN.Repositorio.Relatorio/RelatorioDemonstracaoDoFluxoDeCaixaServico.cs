/*
 * Builds a cash-flow statement report from a FastReport template, following the same pattern as
 * the balance-sheet service. Each public method replaces _dadosDoRelatorio with two named lists: a
 * one-item header and one line per cash-flow entry, with no filter by nature. The lists are
 * registered and enabled in the template before Prepare. CriarNovoRelatorio saves a design file
 * with blank placeholders, GerarRelatorio shows a preview, and CriarRelatorioTemporario writes a
 * PDF to the temp folder and returns its path. Prior-period values line up with the header dates
 * through one shared chronological ordering.
 */
using FastReport.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;
using Report = FastReport.Report;
using FastReport.Export.Pdf;
using GaldeZa.DI.EFDContribuicoes.Relatorios;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public class RelatorioDemonstracaoDoFluxoDeCaixaServico : RelatorioServico
    {
        #region Variáveis

        /// <summary>
        /// Holds the data sets of the latest build under the data source names of the template;
        /// CrirNovoRelatorioParaDesenhar reads it, so it is filled first.
        /// </summary>
        private Dictionary<string, System.Collections.IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "RelatorioDemonstracaoDoFluxoDeCaixa.frx";

        #endregion

        /// <summary>
        /// Produces an editable .frx in the temp folder with both data sources registered from
        /// single blank objects, so their fields can be placed in the designer.
        /// </summary>
        public string CriarNovoRelatorio()
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            var varCabecalho = new List<CabecalhoDemonstracaoDoFluxoDeCaixa>() { new CabecalhoDemonstracaoDoFluxoDeCaixa() };
            var varAtivos = new List<LinhaDemonstracaoDoFluxoDeCaixa>() { new LinhaDemonstracaoDoFluxoDeCaixa() };
     
            _dadosDoRelatorio.Add("CabecalhoDemonstracaoDoFluxoDeCaixa", varCabecalho);
            _dadosDoRelatorio.Add("LinhaDemonstracaoDoFluxoDeCaixa", varAtivos);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// Registers and enables each entry of _dadosDoRelatorio, prepares, then saves to a temp
        /// name whose .tmp part becomes .frx, such as "tmpC3D4.tmp" to "tmpC3D4.frx".
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> variaveis = null)
        {
            var relatorio = new Report();
            relatorio.Load(bytesDoArquivoDoRelatorio);

            foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
            {
                relatorio.RegisterData(itemDosDadosDoRelatorio.Value, itemDosDadosDoRelatorio.Key);
            }

            // Enabling happens only after every set is registered, so each lookup by key finds its
            // bound source.
            foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
            {
                relatorio.GetDataSource(itemDosDadosDoRelatorio.Key).Enabled = true;
            }

            relatorio.Report.Prepare();

            var nomeCompletoTemporario = Path.GetTempFileName().Replace(".tmp", ".frx");

            relatorio.Save(nomeCompletoTemporario);

            return nomeCompletoTemporario;
        }

        /// <summary>
        /// Builds the real header and lines for one apuração and opens them in the preview.
        /// </summary>
        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            _dadosDoRelatorio.Add("CabecalhoDemonstracaoDoFluxoDeCaixa", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaDemonstracaoDoFluxoDeCaixa", ObterLinhasDemostracaoFluxoCaixa(bacenApuracao));

            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Uppercases the entity trade name found by EntidadeId. It collects the distinct DataBase
        /// values of all related entries and sorts them by DateTime rather than by text. The first
        /// four sorted dates fill DataAnterior to DataAnteriorQuatro; with fewer dates, the
        /// remaining labels are empty strings.
        /// </summary>
        private List<CabecalhoDemonstracaoDoFluxoDeCaixa> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(bacenApuracao.EntidadeId, "Entidade");

            var datasAnteriores = bacenApuracao.DemonstracoesDosFluxosDeCaixas
                    .SelectMany(x => x.DemonstracoesDosFluxosDeCaixaRelacionados)
                    .Select(y => y.DataBase).Distinct()
                    .Select(data => new
                    {
                        TextoFormatado = data.FormatarDataBacen(),
                        Data = data.FormatarDataBacenToDateTime()
                    })
                    .OrderBy(x => x.Data).Select(x => x.TextoFormatado).ToList();

            var cabecalho = new CabecalhoDemonstracaoDoFluxoDeCaixa
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = datasAnteriores?.Count > 0 ? datasAnteriores[0] : string.Empty,
                DataAnteriorDois = datasAnteriores?.Count > 1 ? datasAnteriores[1] : string.Empty,
                DataAnteriorTres = datasAnteriores?.Count > 2 ? datasAnteriores[2] : string.Empty,
                DataAnteriorQuatro = datasAnteriores?.Count > 3 ? datasAnteriores[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy")
            };

            return new List<CabecalhoDemonstracaoDoFluxoDeCaixa>() { cabecalho };
        }

        /// <summary>
        /// Maps every cash-flow entry to a report line in its stored order. The four prior columns
        /// are aligned with the header dates by rebuilding the same chronologically sorted date
        /// list.
        /// </summary>
        private List<LinhaDemonstracaoDoFluxoDeCaixa> ObterLinhasDemostracaoFluxoCaixa(BacenApuracao bacenApuracao)
        {
            var linhasDemonstracoesFluxoCaixa = new List<LinhaDemonstracaoDoFluxoDeCaixa>();

            var datasAnteriores = bacenApuracao.DemonstracoesDosFluxosDeCaixas
                    .SelectMany(x => x.DemonstracoesDosFluxosDeCaixaRelacionados)
                    .Select(y => y.DataBase).Distinct()
                    .OrderBy(data => data.FormatarDataBacenToDateTime()).ToList();

            foreach (var item in bacenApuracao.DemonstracoesDosFluxosDeCaixas)
            {
                // Produces one slot per header date, holding the entry's related value for that
                // date or null. Example: dates [d1, d2] with only d2 present gives [null, r2], so
                // the columns read 0, r2.Valor, 0 and 0.
                var relacionados = datasAnteriores
                    .Select(data => item.DemonstracoesDosFluxosDeCaixaRelacionados.FirstOrDefault(r => Equals(r.DataBase, data)))
                    .ToList();

                var linha = new LinhaDemonstracaoDoFluxoDeCaixa()
                {
                     CodigoConta = item.CodigoConta,
                     DescricaoConta = item.DescricaoConta,
                     Nivel = item.Nivel,
                     ContaPai = item.ContaPai,
                     ValorIndividualizadoAtual = item.DFCValorDtBase1Apresentado,
                     ValorIndividualizadoAnterior = ObterValoresAnteriores(relacionados, 0),
                     ValorIndividualizadoAnteriorDois = ObterValoresAnteriores(relacionados, 1),
                     ValorIndividualizadoAnteriorTres = ObterValoresAnteriores(relacionados, 2),
                     ValorIndividualizadoAnteriorQuatro = ObterValoresAnteriores(relacionados, 3),
                     NaturezaConta = item.NaturezaConta,
                     TipoConta = item.TipoConta,
                     Ordem = item.Ordem,
                     Notas = item.Notas,
                     IdNotas = item.IdNotas
                };

                linhasDemonstracoesFluxoCaixa.Add(linha);
            }

            return linhasDemonstracoesFluxoCaixa;
        }

        /// <summary>
        /// Gives 0 when the index is past the list or the slot is null, so a period with no related
        /// entry shows zero rather than failing.
        /// </summary>
        private decimal ObterValoresAnteriores(List<DemonstracaoDoFluxoDeCaixaRelacionado> demonstracaoDoFluxoDeCaixaRelacionado, int index)
        {
            if (demonstracaoDoFluxoDeCaixaRelacionado.Count > index && demonstracaoDoFluxoDeCaixaRelacionado[index] != null)
                return demonstracaoDoFluxoDeCaixaRelacionado[index].Valor;

            return 0;
        }

        /// <summary>
        /// Registers each data set by key, with a null set replaced by an empty string, then
        /// enables, prepares and shows the report. The Report is disposed after Show returns.
        /// </summary>
        private void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> dadosDoRelatorio)
        {
            using (var relatorio = new Report())
            {
                relatorio.Load(bytesDoArquivoDoRelatorio);

                foreach (var itemDosDadosDoRelatorio in dadosDoRelatorio)
                {
                    relatorio.RegisterData(itemDosDadosDoRelatorio.Value ?? string.Empty, itemDosDadosDoRelatorio.Key);
                }

                foreach (var itemDosDadosDoRelatorio in dadosDoRelatorio)
                {
                    relatorio.GetDataSource(itemDosDadosDoRelatorio.Key).Enabled = true;
                }

                relatorio.Prepare();
                relatorio.Show();
            }
        }
        /// <summary>
        /// Prepares the report with real data and exports it to a PDF in the system temp folder,
        /// returning the file path. The PDF is not opened after export.
        /// </summary>
        public string CriarRelatorioTemporario(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            _dadosDoRelatorio.Add("CabecalhoDemonstracaoDoFluxoDeCaixa", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaDemonstracaoDoFluxoDeCaixa", ObterLinhasDemostracaoFluxoCaixa(bacenApuracao));

            using (var relatorio = new Report())
            {
                relatorio.Load(bytesDoArquivoDoRelatorio);

                foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
                {
                    relatorio.RegisterData(itemDosDadosDoRelatorio.Value, itemDosDadosDoRelatorio.Key);
                }

                foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
                {
                    relatorio.GetDataSource(itemDosDadosDoRelatorio.Key).Enabled = true;
                }

                relatorio.Report.Prepare();

                // The file name carries the current time in 12-hour "hhmmss" form, so 2:05:09 PM
                // gives "demonstracaoDoFluxoDeCaixa020509.pdf".
                var caminhoArquivoPdf = Path.Combine(Path.GetTempPath(), string.Format("demonstracaoDoFluxoDeCaixa{0:hhmmss}.pdf", DateTime.Now));
                var pdfExport = new PDFExport();
                pdfExport.OpenAfterExport = false;
                pdfExport.Export(relatorio, caminhoArquivoPdf);

                return caminhoArquivoPdf;
            }
        }
    }
}
