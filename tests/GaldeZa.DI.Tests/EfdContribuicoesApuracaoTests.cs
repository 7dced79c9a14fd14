using System;
using System.IO;
using System.Linq;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.UI;
using Obberel.DI;
using OfficeOpenXml;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>As tarefas da apuração, dos créditos, das retenções e das importações da EFD Contribuições, e as regras em que elas se apoiam.</summary>
    [Collection("Connection")]
    public class EfdContribuicoesApuracaoTests
    {
        [Theory]
        [InlineData("Apuração PIS/COFINS")]
        [InlineData("Recálculo da apuração PIS/COFINS")]
        [InlineData("Ajustes das contribuições PIS/COFINS")]
        [InlineData("Créditos PIS/COFINS")]
        [InlineData("Controle de créditos PIS/COFINS (1100/1500)")]
        [InlineData("Controle de retenções PIS/COFINS (1300/1700)")]
        [InlineData("Regime de caixa PIS/COFINS (consolidação contábil)")]
        [InlineData("Importação do F100 (planilha)")]
        [InlineData("Importação do F120 (planilha)")]
        [InlineData("Importação do F600 (planilha)")]
        public void A_tarefa_le_a_escrituracao_pelo_banco_e_mostra_o_erro_de_conexao(string nome)
        {
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Server = "127.0.0.1,1", Database = "SBO_TaxOne", UserName = "sa", DBPassword = "x" };
            try
            {
                var erro = Record.Exception(() => Tarefas.Todas.Single(t => t.Nome == nome).Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." }));

                Assert.IsAssignableFrom<System.Data.Common.DbException>(erro);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
            }
        }

        [Fact]
        public void O_codigo_da_contribuicao_do_M210_vem_do_CST_da_aliquota_e_da_incidencia_da_escrituracao()
        {
            var store = EfdContribuicoesTests.Store(new DateTime(2026, 3, 1));

            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.NaoCumulativo;
            Assert.Equal(1, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 1.65m));
            Assert.Equal(2, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "02", 2.1m));

            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.Cumulativo;
            Assert.Equal(51, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 0.65m));
            Assert.Equal(52, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "02", 2.1m));

            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.NaoCumulativoECumulativo;
            Assert.Equal(1, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 1.65m));
            Assert.Equal(51, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 0.65m));
        }

        [Fact]
        public void A_receita_bruta_da_base_e_o_valor_da_mercadoria_nos_documentos_e_o_contabil_nos_demais_registros()
        {
            var baseApuracao = new ApuracaoPisCofinsContrib { ValorMercadoria = 900m, ValorContabil = 1000m };

            Assert.Equal(900m, baseApuracao.DefinirValorReceitaBruta("C170"));
            Assert.Equal(900m, baseApuracao.DefinirValorReceitaBruta("A170"));
            Assert.Equal(1000m, baseApuracao.DefinirValorReceitaBruta("F100"));
            Assert.Equal(1000m, baseApuracao.DefinirValorReceitaBruta("C490"));
        }

        [Fact]
        public void A_planilha_importada_vira_uma_tabela_por_folha_com_as_colunas_do_cabecalho_e_sem_linhas_vazias()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), $"F600-{Guid.NewGuid():N}.xlsx");
            using (var pacote = new ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = pacote.Workbook.Worksheets.Add("F600");
                folha.Cells[1, 1].Value = "Entidade";
                folha.Cells[1, 2].Value = "Valor";
                folha.Cells[2, 1].Value = 3;
                folha.Cells[2, 2].Value = 150.5m;
                folha.Cells[4, 1].Value = 4;
                pacote.Save();
            }
            try
            {
                var tabela = Assert.Single(new GaldeZa.DI.Excel.ImportadorDeExcel().LeituraDeArquivoExcel(arquivo, true));

                Assert.Equal(new[] { "Entidade", "Valor" }, tabela.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(2, tabela.Rows.Count);
                Assert.Equal("3", tabela.Rows[0]["Entidade"].ToString());
                Assert.Equal(150.5m, Convert.ToDecimal(tabela.Rows[0]["Valor"], System.Globalization.CultureInfo.CurrentCulture));
                Assert.Equal("0", tabela.Rows[1]["Valor"].ToString());
            }
            finally
            {
                File.Delete(arquivo);
            }
        }
    }
}
