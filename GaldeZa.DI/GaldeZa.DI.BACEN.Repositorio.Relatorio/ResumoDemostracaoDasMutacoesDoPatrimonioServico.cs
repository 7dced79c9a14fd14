/*
 * Builds a FastReport report that summarises changes in equity for a BACEN apuração, either as a
 * template for the designer or as a filled preview. Both public entry points load the same .frx
 * template through ObterArquivoRelatorio and rebuild _dadosDoRelatorio with two named data
 * sources: one header and the detail lines. Each source is then registered with the report,
 * enabled and prepared. CriarNovoRelatorio fills the sources with blank sample rows and returns a
 * temporary .frx path. GerarRelatorio fills them from the apuração and shows the prepared report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FastReport;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Relatorios;
using GaldeZa.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public class ResumoDemostracaoDasMutacoesDoPatrimonioServico : RelatorioServico
    {
        /// <summary>
        /// The keys must match the data source names in the template. CrirNovoRelatorioParaDesenhar
        /// reads this field directly, so the field has to be set before that method is called.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "ResumoDemostracaoDasMutacoesDoPatrimonio.frx";

        public string CriarNovoRelatorio()
        {
            MemoryStream relatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            // A single blank header row and a single blank line row give the template data sources
            // of the right types without needing any real apuração.
            List<CabecalhoBalancoPatrimonial> cabecalhoBalancoPatrimonial =
                new List<CabecalhoBalancoPatrimonial>
                {
                    new CabecalhoBalancoPatrimonial()
                };

            List<LinhaResumoDemonstrativo> linhasResumoDemonstrativo =
                new List<LinhaResumoDemonstrativo>
                {
                    new LinhaResumoDemonstrativo()
                };

            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", cabecalhoBalancoPatrimonial);
            _dadosDoRelatorio.Add("LinhaResumoDemonstrativo", linhasResumoDemonstrativo);

            return CrirNovoRelatorioParaDesenhar(relatorio);
        }

        /// <summary>
        /// Registers every entry of _dadosDoRelatorio, prepares the report and saves it to a new
        /// temporary file, then returns that file's path so it can be opened for design.
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> variaveis = null)
        {

            Report report = new Report();
            report.Load(bytesDoArquivoDoRelatorio);

            foreach (KeyValuePair<string, IEnumerable> dado in _dadosDoRelatorio)
            {
                report.RegisterData(dado.Value, dado.Key);
            }

            // Enabling happens in a separate pass after all sources are registered, because
            // GetDataSource looks each source up by the name it was registered under.
            foreach (KeyValuePair<string, IEnumerable> dado in _dadosDoRelatorio)
            {
                report.GetDataSource(dado.Key).Enabled = true;
            }

            report.Report.Prepare();

            // GetTempFileName creates an empty .tmp file and returns its name. Swapping the
            // extension makes the report save to a sibling .frx path instead.
            string caminhoRelatorio = Path.GetTempFileName().Replace(".tmp", ".frx");

            report.Save(caminhoRelatorio);

            return caminhoRelatorio;
        }

        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            MemoryStream relatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaResumoDemonstrativo", ObterLinhasDemonstrativo(bacenApuracao));

            AbrirRelatorio(relatorio, _dadosDoRelatorio);
        }

        /// <summary>
        /// Loads the Entidade by EntidadeId to get the upper-cased trade name. It also gathers the
        /// distinct base dates of all related demonstrations and fills up to four earlier-date
        /// slots in chronological order. For example, three distinct dates fill DataAnterior
        /// through DataAnteriorTres and leave DataAnteriorQuatro empty.
        /// </summary>
        private List<CabecalhoBalancoPatrimonial> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            Entidade entidade = DBGaldeZa.GetByKey<Entidade>(bacenApuracao.EntidadeId, "Entidade");
            // Distinct runs on the raw DataBase values. Sorting uses the converted DateTime rather
            // than the formatted text, so the order is by date, not by string.
            List<string> datas =
            (from demostracao in bacenApuracao
                .DemonstracoesDasMutacoesDoPatrimonio
                .SelectMany(x => x.DemonstracoesDasMutacoesDosPatrimoniosRelacionados)
                .Select(y => y.DataBase)
                .Distinct()
                let data = new
                {
                    TextoFormatado = demostracao.FormatarDataBacen(), Data = demostracao
                            .FormatarDataBacenToDateTime()
                }
                orderby data.Data
                select data.TextoFormatado).ToList();

            // DataAtual comes from DataFinal in month/year form. For example, a DataFinal of 31
            // December 2023 becomes "12/2023".
            CabecalhoBalancoPatrimonial cabecalho = new CabecalhoBalancoPatrimonial()
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = datas?.Count > 0 ? datas[0] : string.Empty,
                DataAnteriorDois = datas?.Count > 1 ? datas[1] : string.Empty,
                DataAnteriorTres = datas?.Count > 2 ? datas[2] : string.Empty,
                DataAnteriorQuatro = datas?.Count > 3 ? datas[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy"),
            };

            return new List<CabecalhoBalancoPatrimonial>()
            {
                cabecalho
            };
        }

        /// <summary>
        /// Produces one line per demonstration, in collection order. Each line takes only the
        /// DMPValorDtBase1 value.
        /// </summary>
        private List<LinhaResumoDemonstrativo> ObterLinhasDemonstrativo(BacenApuracao bacenApuracao)
        {
            List<LinhaResumoDemonstrativo> lista = new List<LinhaResumoDemonstrativo>();

            foreach (DemonstracaoDasMutacoesDoPatrimonio item in bacenApuracao.DemonstracoesDasMutacoesDoPatrimonio
            )
            {
                LinhaResumoDemonstrativo linhaResumoDemonstrativo = new LinhaResumoDemonstrativo()
                {
                    ContaContabil = item.ContasContabil,
                    DescricaoConta = item.DescricaoConta,
                    Valor = item.DMPValorDtBase1,
                };

                lista.Add(linhaResumoDemonstrativo);
            }

            return lista;
        }

        /// <summary>
        /// The Report is disposed as soon as Show returns, at the end of the using block.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> dadosDoRelatorio)
        {
            using (Report report = new Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);

                foreach (KeyValuePair<string, IEnumerable> dado in dadosDoRelatorio)
                {
                    // A null data set is replaced with an empty string, which is itself an
                    // IEnumerable, so RegisterData always receives a non-null value.
                    report.RegisterData(dado.Value ?? string.Empty, dado.Key);
                }

                foreach (KeyValuePair<string, IEnumerable> dado in dadosDoRelatorio)
                {
                    report.GetDataSource(dado.Key).Enabled = true;
                }

                report.Prepare();
                report.Show();
            }
        }

    }
}
