/*
 * Builds a balance-sheet report from a FastReport template that ObterArquivoRelatorio loads by
 * file name. Each public method first replaces _dadosDoRelatorio with three named lists: a
 * one-item header, the debit-nature account lines and the credit-nature account lines. It then
 * registers and enables each list in the template and prepares the report. CriarNovoRelatorio
 * fills the lists with blank placeholders and saves a design file to the temp folder,
 * GerarRelatorio shows a preview, and CriarRelatorioTemporario returns the PDF as bytes.
 * Prior-period columns come from the distinct dates of the related balances, sorted
 * chronologically, with at most four used.
 */
using FastReport;
using FastReport.Data;
using FastReport.Export.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Relatorios;
using GaldeZa.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public class RelatorioBalancoPatrimonialServico : RelatorioServico
    {
        #region Variáveis

        /// <summary>
        /// Holds the data sets of the latest build, keyed by the data source names the template
        /// uses. CrirNovoRelatorioParaDesenhar reads this field rather than a parameter, so it must
        /// be filled before that call.
        /// </summary>
        private Dictionary<string, System.Collections.IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "RelatorioBalancoPatrimonial.frx";

        #endregion

        /// <summary>
        /// Returns the path of a prepared .frx file with every data source registered, so the
        /// template can be opened and edited with the fields available.
        /// </summary>
        public string CriarNovoRelatorio()
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();
            
            // One default-constructed object per list gives each data source the fields of its
            // type and a single empty row, without needing an apuração.
            var varCabecalho = new List<CabecalhoBalancoPatrimonial>() { new CabecalhoBalancoPatrimonial() };
            var varAtivos = new List<LinhaBalancoPatrimonial>() { new LinhaBalancoPatrimonial() };
            var varPassivos = new List<LinhaBalancoPatrimonial>() { new LinhaBalancoPatrimonial() };

            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", varCabecalho);
            _dadosDoRelatorio.Add("Ativos", varAtivos);
            _dadosDoRelatorio.Add("Passivos", varPassivos);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// Registers every entry of _dadosDoRelatorio, enables it, prepares, and saves the report
        /// to a new temp path that it returns to the caller.
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> variaveis = null)
        {
            var relatorio = new Report();
            relatorio.Load(bytesDoArquivoDoRelatorio);

            foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
            {
                relatorio.RegisterData(itemDosDadosDoRelatorio.Value, itemDosDadosDoRelatorio.Key);
            }

            // Enabling runs after all registrations, so each GetDataSource lookup finds a source
            // already bound by name.
            foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
            {
                relatorio.GetDataSource(itemDosDadosDoRelatorio.Key).Enabled = true;
            }

            relatorio.Report.Prepare();

            // GetTempFileName yields a unique name such as "tmpA1B2.tmp", which becomes
            // "tmpA1B2.frx" here; Save then writes the report under that name.
            var nomeCompletoTemporario = Path.GetTempFileName().Replace(".tmp", ".frx");

            relatorio.Save(nomeCompletoTemporario);

            return nomeCompletoTemporario;
        }

        /// <summary>
        /// Builds the real data for one apuração and opens it in the preview through
        /// AbrirRelatorio.
        /// </summary>
        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("Ativos", ObterAtivos(bacenApuracao));
            _dadosDoRelatorio.Add("Passivos", ObterPassivos(bacenApuracao));

            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Uppercases the trade name of the entity looked up by EntidadeId. It gathers every
        /// DataBase of the related balances across all lines, keeps the distinct ones, and orders
        /// them by their DateTime conversion while showing the formatted text. Example: three
        /// distinct dates fill DataAnterior, DataAnteriorDois and DataAnteriorTres, and
        /// DataAnteriorQuatro stays empty; a fifth or later date is not shown.
        /// </summary>
        private List<CabecalhoBalancoPatrimonial> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(bacenApuracao.EntidadeId, "Entidade");

            var datasAnteriores = bacenApuracao.BalancosPatrimoniais
                    .SelectMany(x => x.BalancosPatrimoniaisRelacionados)
                    .Select(y => y.DataBase).Distinct()
                    .Select(data => new 
                    { 
                        TextoFormatado = data.FormatarDataBacen(), 
                        Data = data.FormatarDataBacenToDateTime() 
                    })
                    .OrderBy(x => x.Data).Select(x => x.TextoFormatado).ToList();

            // The header columns follow the same chronological order that ObterAtivos and
            // ObterPassivos use for values, so each date label sits above its own column.
            var cabecalho = new CabecalhoBalancoPatrimonial
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = datasAnteriores?.Count > 0 ? datasAnteriores[0] : string.Empty,
                DataAnteriorDois = datasAnteriores?.Count > 1 ? datasAnteriores[1] : string.Empty,
                DataAnteriorTres = datasAnteriores?.Count > 2 ? datasAnteriores[2] : string.Empty,
                DataAnteriorQuatro = datasAnteriores?.Count > 3 ? datasAnteriores[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy")
            };

            return new List<CabecalhoBalancoPatrimonial>() { cabecalho };
        }

        /// <summary>
        /// Keeps only lines whose NaturezaConta is DEVEDORA and copies each into a report line. It
        /// rebuilds the same ordered date list as the header, so value column n matches date label
        /// n.
        /// </summary>
        private List<LinhaBalancoPatrimonial> ObterAtivos(BacenApuracao bacenApuracao)
        {
            var varAtivos = new List<LinhaBalancoPatrimonial>();
            var result = bacenApuracao.BalancosPatrimoniais.Where(c => c.NaturezaConta == (int)NaturezaSaldo.DEVEDORA).ToList();

            var datasAnteriores = bacenApuracao.BalancosPatrimoniais
                .SelectMany(x => x.BalancosPatrimoniaisRelacionados)
                .Select(y => y.DataBase).Distinct()
                .OrderBy(data => data.FormatarDataBacenToDateTime()).ToList();

            foreach (var item in result)
            {
                // One slot per date, null where this line has no related balance for that date.
                // Example: dates [d1, d2, d3] and related balances for d1 and d3 give [r1, null,
                // r3], so the four prior columns get r1.Valor, 0, r3.Valor and 0.
                var relacionados = datasAnteriores
                    .Select(data => item.BalancosPatrimoniaisRelacionados.FirstOrDefault(r => Equals(r.DataBase, data)))
                    .ToList();

                var temp = new LinhaBalancoPatrimonial()
                {
                    CodigoConta = item.CodigoConta,
                    DescricaoConta = item.DescricaoConta,
                    Nivel = item.Nivel,
                    ContaPai = item.ContaPai,
                    ValorIndividualizadoAtual = item.BPValorDtBase1Apresentado,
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

                varAtivos.Add(temp);
            }

            return varAtivos;
        }

        /// <summary>
        /// Same mapping as ObterAtivos but for lines with CREDORA nature; a line with any other
        /// NaturezaConta value appears in neither list.
        /// </summary>
        private List<LinhaBalancoPatrimonial> ObterPassivos(BacenApuracao bacenApuracao)
        {
            var varPassivos = new List<LinhaBalancoPatrimonial>();
            var result = bacenApuracao.BalancosPatrimoniais.Where(c => c.NaturezaConta == (int)NaturezaSaldo.CREDORA).ToList();

            var datasAnteriores = bacenApuracao.BalancosPatrimoniais
                .SelectMany(x => x.BalancosPatrimoniaisRelacionados)
                .Select(y => y.DataBase).Distinct()
                .OrderBy(data => data.FormatarDataBacenToDateTime()).ToList();

            foreach (var item in result)
            {
                var relacionados = datasAnteriores
                    .Select(data => item.BalancosPatrimoniaisRelacionados.FirstOrDefault(r => Equals(r.DataBase, data)))
                    .ToList();

                var temp = new LinhaBalancoPatrimonial()
                {
                    CodigoConta = item.CodigoConta,
                    DescricaoConta = item.DescricaoConta,
                    Nivel = item.Nivel,
                    ContaPai = item.ContaPai,
                    ValorIndividualizadoAtual = item.BPValorDtBase1Apresentado,
                    ValorIndividualizadoAnterior = ObterValoresAnteriores(relacionados, 0),
                    ValorIndividualizadoAnteriorDois = ObterValoresAnteriores(relacionados, 1),
                    ValorIndividualizadoAnteriorTres = ObterValoresAnteriores(relacionados, 2),
                    ValorIndividualizadoAnteriorQuatro = ObterValoresAnteriores(relacionados, 3),
                    TipoConta = item.TipoConta,
                    NaturezaConta = item.NaturezaConta,
                    Ordem = item.Ordem,
                    Notas = item.Notas,
                    IdNotas = item.IdNotas
                };

                varPassivos.Add(temp);
            }
          
            return varPassivos;
        }

        /// <summary>
        /// Returns 0 both when the index is past the end (fewer than four dates) and when the slot
        /// is null (no balance for that date), so a missing period shows as zero.
        /// </summary>
        private decimal ObterValoresAnteriores(List<BalancoPatrimonialRelacionado> balancoPatrimonials, int index)
        {
            if (balancoPatrimonials.Count > index && balancoPatrimonials[index] != null)
                return balancoPatrimonials[index].Valor;

            return 0;
        }

        /// <summary>
        /// Loads the template, binds each data set by its key, prepares and shows it. The Report is
        /// disposed when the using block ends.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, System.Collections.IEnumerable> dadosDoRelatorio)
        {
            using (var relatorio = new Report())
            {
                relatorio.Load(bytesDoArquivoDoRelatorio);

                foreach (var itemDosDadosDoRelatorio in dadosDoRelatorio)
                {
                    // A null data set is replaced by an empty string, so RegisterData always
                    // receives an enumerable.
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
        /// Builds the same data as GerarRelatorio but exports the prepared report to PDF in memory
        /// and returns the bytes, writing no file.
        /// </summary>
        public byte[] CriarRelatorioTemporario(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, System.Collections.IEnumerable>();

            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("Ativos", ObterAtivos(bacenApuracao));
            _dadosDoRelatorio.Add("Passivos", ObterPassivos(bacenApuracao));

            using (var relatorio = new Report())
            {
                relatorio.Load(bytesDoArquivoDoRelatorio);

                foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
                {
                    relatorio.RegisterData(itemDosDadosDoRelatorio.Value ?? string.Empty, itemDosDadosDoRelatorio.Key);
                }

                foreach (var itemDosDadosDoRelatorio in _dadosDoRelatorio)
                {
                    relatorio.GetDataSource(itemDosDadosDoRelatorio.Key).Enabled = true;
                }

                relatorio.Prepare();

                var pdfExport = new PDFExport();

                using (MemoryStream memReport = new MemoryStream())
                {
                    pdfExport.Export(relatorio, memReport);
                    memReport.Flush();
                    // ToArray copies the whole buffer whatever the stream position, so the
                    // exported PDF is returned complete.
                    return memReport.ToArray();
                }
            }
        }
    }
}
