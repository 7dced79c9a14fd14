/*
 * Produces the summary report for comprehensive-income accounts of a BacenApuracao, reading
 * DemonstracoesResultadosAbrangentes. It follows two routes that share the _dadosDoRelatorio
 * field. GerarRelatorio builds real header and line sources and passes them to AbrirRelatorio,
 * which loads the .frx, prepares it and displays it on screen. CriarNovoRelatorio registers one
 * default object per source, prepares the report and writes it to a temporary .frx whose path it
 * returns.
 */
using FastReport;
using FastReport.Data;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Relatorios;
using TaxOne.Tipos;


namespace GaldeZa.DI.BACEN.Repositorio.Relatorio
{
    public   class ResumoDemonstracaoResultadoAbrangenteServico : RelatorioServico
    {
        /// <summary>
        /// Holds the current sources keyed by the names the template uses. Each public method
        /// replaces it before registering anything.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "ResumoDemonstracaoResultadoAbrangente.frx";

        /// <summary>
        /// Both sources get a single empty object, so the prepared file defines their types but
        /// contains no values from any apuração.
        /// </summary>
        public string CriarNovoRelatorio()
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            var cabecalhoBalanco = new List<CabecalhoBalancoPatrimonial>()
            {
                new CabecalhoBalancoPatrimonial(),
            };

            var linhaResumoDemonstrativo = new List<LinhaResumoDemonstrativo>()
            {
                new LinhaResumoDemonstrativo(),
            };

            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", cabecalhoBalanco);
            _dadosDoRelatorio.Add("LinhaResumoDemonstrativo", linhaResumoDemonstrativo);

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// The variaveis argument is not read; the sources come from _dadosDoRelatorio. The output
        /// path swaps ".tmp" for ".frx" in the name from Path.GetTempFileName.
        /// </summary>
        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> variaveis = null)
        {
            var relatorioNovo = new Report();
            relatorioNovo.Load(bytesDoArquivoDoRelatorio);
            foreach (var item in _dadosDoRelatorio)
            {
                relatorioNovo.RegisterData(item.Value, item.Key);
            }
            // Enabling happens in a second pass after all sources are registered. Each key is
            // resolved as a template data source name.
            foreach (var item in _dadosDoRelatorio)
            {
                relatorioNovo.GetDataSource(item.Key).Enabled = true;
            }
            relatorioNovo.Report.Prepare();
            var arquivoTemp = Path.GetTempFileName().Replace(".tmp", ".frx");
            relatorioNovo.Save(arquivoTemp);
            return arquivoTemp;
        }

        public void GerarRelatorio(BacenApuracao bacenApuracao)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            _dadosDoRelatorio.Add("CabecalhoBalancoPatrimonial", this.ObterCabecalhoRelatorio(bacenApuracao));
            _dadosDoRelatorio.Add("LinhaResumoDemonstrativo", this.ObterLinhasDemonstrativo(bacenApuracao));
            this.AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);

        }

        private List<CabecalhoBalancoPatrimonial> ObterCabecalhoRelatorio(BacenApuracao bacenApuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(bacenApuracao.EntidadeId, "Entidade");
            // Collects the distinct DataBase values of all related items and sorts them
            // chronologically by their parsed date. It then keeps only the formatted strings.
            var listaDatas = bacenApuracao.DemonstracoesResultadosAbrangentes.SelectMany(x => x.DemonstracoesResultadosAbrangentesRelacionados).Select(y => y.DataBase).Distinct().Select(data => new { TextoFormatado = StringExtentions.FormatarDataBacen(data), Data = StringExtentions.FormatarDataBacenToDateTime(data) })
                .OrderBy(x => x.Data).Select(x => x.TextoFormatado).ToList();
            // Only the first four sorted dates reach the header. For example, three dates leave
            // DataAnteriorQuatro as an empty string, and any beyond four are dropped. DataAtual is
            // DataFinal as MM/yyyy.
            var cabecalho = new CabecalhoBalancoPatrimonial()
            {
                NomeFantasia = entidade.NomeFantasia.ToUpper(),
                CNPJ = bacenApuracao.CNPJ,
                DataAnterior = (listaDatas?.Count > 0) ? listaDatas[0] : string.Empty,
                DataAnteriorDois = (listaDatas?.Count > 1) ? listaDatas[1] : string.Empty,
                DataAnteriorTres = (listaDatas?.Count > 2) ? listaDatas[2] : string.Empty,
                DataAnteriorQuatro = (listaDatas?.Count > 3) ? listaDatas[3] : string.Empty,
                DataAtual = bacenApuracao.DataFinal.ToString("MM/yyyy"),
            };

            return new List<CabecalhoBalancoPatrimonial>() { cabecalho };
        }

        /// <summary>
        /// Creates one line per top-level item with its DRAValorDtBase1 value. The related items do
        /// not add lines.
        /// </summary>
        private List<LinhaResumoDemonstrativo> ObterLinhasDemonstrativo(BacenApuracao bacenApuracao)
        {
            var listaDadosLinhaDemonstrativo = new List<LinhaResumoDemonstrativo>();

            foreach (var item in bacenApuracao.DemonstracoesResultadosAbrangentes)
            {
                var novaLinha = new LinhaResumoDemonstrativo
                {
                    ContaContabil = item.ContasContabil,
                    DescricaoConta = item.DescricaoConta,
                    Valor = item.DRAValorDtBase1
                };

                listaDadosLinhaDemonstrativo.Add(novaLinha);
            }

            return listaDadosLinhaDemonstrativo;

        }

        /// <summary>
        /// Prepare runs before Show so pages are built from the registered data. The report is
        /// disposed after Show returns.
        /// </summary>
        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> dadosDoRelatorio)
        {
            using (var relatorioNovo = new Report())
            {
                relatorioNovo.Load(bytesDoArquivoDoRelatorio);

                // A null row list is swapped for an empty string before registration.
                foreach (var item in dadosDoRelatorio)
                    relatorioNovo.RegisterData(item.Value ?? string.Empty, item.Key);

                foreach (var item in dadosDoRelatorio)
                    relatorioNovo.GetDataSource(item.Key).Enabled = true;

                relatorioNovo.Prepare();
                relatorioNovo.Show();
            }
        }
    }
}
