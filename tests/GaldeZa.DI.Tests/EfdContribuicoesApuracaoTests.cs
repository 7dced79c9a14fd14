/*
 * Tests the contribution-assessment side of the tax module in four groups: pure rules (the
 * contribution code and the gross revenue a base uses), spreadsheet imports read back through
 * their readers, guard checks of the provision and accounting service, and two whole tasks run
 * against a throwaway database. The spreadsheet tests write a workbook to the temp folder, either
 * inline or with `Planilha`, run the reader and delete the file in `finally`. The database tests
 * save the process-wide connection parameter, connect through `Inicio.Conectar`, seed rows with
 * raw SQL and run a task picked by name from `Tarefas.Todas`. They then restore the parameter and
 * clear `AppExtentions.Kernel`, so the next test in the "Connection" collection starts from the
 * earlier state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI;
using GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Ecf.UI;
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
        [Fact]
        public void O_codigo_da_contribuicao_do_M210_vem_do_CST_da_aliquota_e_da_incidencia_da_escrituracao()
        {
            // The assertions below mutate this one settings object, so each group depends on the
            // incidence set just before it.
            var store = EfdContribuicoesTests.Store(new DateTime(2026, 3, 1));

            // Under non-cumulative incidence, CST "01" at 1.65 expects code 1 and CST "02" at 2.1
            // expects code 2.
            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.NaoCumulativo;
            Assert.Equal(1, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 1.65m));
            Assert.Equal(2, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "02", 2.1m));

            // Under cumulative incidence the same two CSTs expect 51 and 52, which is 50 above the
            // non-cumulative codes.
            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.Cumulativo;
            Assert.Equal(51, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 0.65m));
            Assert.Equal(52, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "02", 2.1m));

            // Under mixed incidence both calls pass CST "01", so only the rate tells them apart:
            // 1.65 expects 1 and 0.65 expects 51.
            store.IndicadorIncidenciaTributaria = IncidenciaTributariaEnum.NaoCumulativoECumulativo;
            Assert.Equal(1, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 1.65m));
            Assert.Equal(51, EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(store, "01", 0.65m));
        }

        [Fact]
        public void A_receita_bruta_da_base_e_o_valor_da_mercadoria_nos_documentos_e_o_contabil_nos_demais_registros()
        {
            // The two amounts differ on purpose, so each expected value shows which field was
            // chosen.
            var baseApuracao = new ApuracaoPisCofinsContrib { ValorMercadoria = 900m, ValorContabil = 1000m };

            // The document items C170 and A170 expect the merchandise value, 900, and F100 and
            // C490 expect the accounting value, 1000.
            Assert.Equal(900m, baseApuracao.DefinirValorReceitaBruta("C170"));
            Assert.Equal(900m, baseApuracao.DefinirValorReceitaBruta("A170"));
            Assert.Equal(1000m, baseApuracao.DefinirValorReceitaBruta("F100"));
            Assert.Equal(1000m, baseApuracao.DefinirValorReceitaBruta("C490"));
        }

        [Fact]
        public void A_planilha_importada_vira_uma_tabela_por_folha_com_as_colunas_do_cabecalho_e_sem_linhas_vazias()
        {
            // A Guid in the file name keeps concurrent runs from writing to the same file.
            var arquivo = Path.Combine(Path.GetTempPath(), $"F600-{Guid.NewGuid():N}.xlsx");
            using (var pacote = new ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = pacote.Workbook.Worksheets.Add("F600");
                folha.Cells[1, 1].Value = "Entidade";
                folha.Cells[1, 2].Value = "Valor";
                // Row 3 stays blank and row 4 fills only its first column, so the checks below
                // cover both a blank row and a missing cell.
                folha.Cells[2, 1].Value = 3;
                folha.Cells[2, 2].Value = 150.5m;
                folha.Cells[4, 1].Value = 4;
                pacote.Save();
            }
            try
            {
                // `Assert.Single` expects exactly one table for the one sheet, and the first row
                // becomes the column names.
                var tabela = Assert.Single(new GaldeZa.DI.Excel.ImportadorDeExcel().LeituraDeArquivoExcel(arquivo, true));

                Assert.Equal(new[] { "Entidade", "Valor" }, tabela.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                // Two rows remain, the blank row 3 having been dropped.
                Assert.Equal(2, tabela.Rows.Count);
                Assert.Equal("3", tabela.Rows[0]["Entidade"].ToString());
                Assert.Equal(150.5m, Convert.ToDecimal(tabela.Rows[0]["Valor"], System.Globalization.CultureInfo.CurrentCulture));
                // The empty "Valor" cell of row 4 is expected to come back as "0", not as an empty
                // value.
                Assert.Equal("0", tabela.Rows[1]["Valor"].ToString());
            }
            finally
            {
                // Runs even when an assertion fails, so no workbook is left in the temp folder.
                File.Delete(arquivo);
            }
        }

        /// <summary>
        /// Writes each inner array as one row from A1 on. For example, `linhas[1][2]` lands in row
        /// 2, column 3, and a null item leaves its cell blank. Returns the path, and the caller
        /// must delete the file.
        /// </summary>
        internal static string Planilha(string folha, params object[][] linhas)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), $"{folha}-{Guid.NewGuid():N}.xlsx");
            using (var pacote = new ExcelPackage(new FileInfo(arquivo)))
            {
                var planilha = pacote.Workbook.Worksheets.Add(folha);
                for (var linha = 0; linha < linhas.Length; linha++)
                    for (var coluna = 0; coluna < linhas[linha].Length; coluna++)
                        planilha.Cells[linha + 1, coluna + 1].Value = linhas[linha][coluna];
                pacote.Save();
            }
            return arquivo;
        }

        /// <summary>
        /// An in-memory repository where only `Incluir` stores anything, so the test observes
        /// inserts alone and updates or removals leave no trace.
        /// </summary>
        private sealed class ReceitasEmMemoria : ITodasAsReceitasBlocoI
        {
            public List<PisCofinsReceitaBlocoILinqModel> Todas { get; } = new List<PisCofinsReceitaBlocoILinqModel>();
            public List<PisCofinsReceitaBlocoILinqModel> ObterTodas() => Todas;
            public void Incluir(params PisCofinsReceitaBlocoILinqModel[] receitas) => Todas.AddRange(receitas);
            public void Atualizar(params PisCofinsReceitaBlocoILinqModel[] receitas) { }
            public void Remover(params PisCofinsReceitaBlocoILinqModel[] receitas) { }
        }

        [Fact]
        public void As_receitas_do_bloco_I_vem_so_da_folha_Receitas_da_planilha_e_sao_gravadas_pelo_repositorio()
        {
            // One header row and one data row whose date is day/month text, as the checks below
            // read it.
            var arquivo = Planilha("Receitas",
                new object[] { "Id", "Codigo", "Descricao", "DataInicio", "Registro", "NumeroCampo" },
                new object[] { "0", "R01", "Receita de intermediação", "01/01/2026", "I200", "4" });
            try
            {
                // `.Result` blocks on the async import.
                var tabelas = new ExcelServiceBlocoI(null, new GaldeZa.DI.Excel.ImportadorDeExcel()).ImportarPlanilhaAsync(arquivo).Result;
                var repositorio = new ReceitasEmMemoria();
                var servico = new TabelasBlocoIService(repositorio);

                // The same tables are imported twice, the second time after renaming the sheet, so
                // the single result below shows that the renamed table added nothing.
                servico.ImportarPlanilha(tabelas);
                tabelas[0].TableName = "Outra";
                servico.ImportarPlanilha(tabelas);

                // Reads back through the repository, so the value proves `ImportarPlanilha` went
                // through `Incluir`.
                var receita = Assert.Single(servico.ObterTodasReceitas());
                Assert.Equal("R01", receita.Codigo);
                Assert.Equal("I200", receita.Registro);
                // The text "4" is expected as the integer field number, and the day/month text as
                // a `DateTime`.
                Assert.Equal(4, receita.NumeroCampo);
                Assert.Equal(new DateTime(2026, 1, 1), receita.DataInicio);
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As atividades da planilha, na cultura do produto (pt-BR, a dos testes): a alíquota com vírgula decimal, como a planilha a traz.</summary>
        [Fact]
        public void As_atividades_da_planilha_comecam_na_terceira_linha_sem_codigos_repetidos_e_com_as_datas_padrao()
        {
            // Row 1 is a title and row 2 the header, so data starts on the third row. The second
            // "1.01" row repeats a code, and the last row uses "-" for both dates and has no NCM.
            var arquivo = Planilha("Atividades",
                new object[] { "Tabela de atividades" },
                new object[] { "Código", "Descrição", "NCM", "Alíquota", "Início", "Fim" },
                new object[] { "1.01", "Fabricação de calçados", "6403.99.90", "2,50", "01012024", "31122024" },
                new object[] { "1.01", "Repetida", "6403.99.90", "1,5", "01012024", "31122024" },
                new object[] { "2.02", "Couros", null, "2", "-", "-" });
            try
            {
                var codigos = new AtividadeContribuicaoReceitaLayoutService().ReadFromExcelFile(arquivo);

                // Dots are stripped from the codes, so "1.01" becomes "101", and the repeated code
                // is kept once.
                Assert.Equal(new[] { "101", "202" }, codigos.Select(c => c.Codigo));
                // The NCM loses its dots in the same way.
                Assert.Equal("64039990", codigos[0].Ncm);
                Assert.Equal(2.50m, codigos[0].Aliquota);
                // The end date comes from day-month-year digits written with no separators.
                Assert.Equal(new DateTime(2024, 12, 31), codigos[0].DataFim);
                // Where the sheet has "-", fixed default start and end dates are expected instead.
                Assert.Equal(new DateTime(2010, 1, 1), codigos[1].DataInicio);
                Assert.Equal(new DateTime(2100, 12, 31), codigos[1].DataFim);
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        [Fact]
        public void A_provisao_e_a_contabilizacao_so_seguem_com_a_apuracao_gerada()
        {
            var servico = new ConfiguracaoProvisaoContabilizacaoPISCOFINSServico();
            // The status is set to not assessed, which both calls below must refuse.
            var escrituracao = new PisCofinsSetting { StatusApuracaoPisCofins = (int)StatusApuracaoPisCofinsEnum.NaoApurado };

            // Provisioning and the F120 accounting are both expected to throw the same message.
            Assert.Equal("Para realizar a contabilização é necessário gerar a apuração", Assert.Throws<Exception>(() => servico.GerarProvisionamentoPISCOFINS(escrituracao, null)).Message);
            Assert.Equal("Para realizar a contabilização é necessário gerar a apuração", Assert.Throws<Exception>(() => servico.GerarContabilizacaoF120(escrituracao, null)).Message);
        }

        [Fact]
        public void A_configuracao_da_provisao_nao_aceita_dois_impostos_iguais_nem_duas_contas_F100_sem_receita()
        {
            var servico = new ConfiguracaoProvisaoContabilizacaoPISCOFINSServico();
            var configuracao = new ConfiguracaoProvisaoContabilizacaoPISCOFINS();
            // Two provision entries for the same tax are expected to be rejected on save.
            configuracao.ConfiguracoesProvisaoPISCOFINS.Add(new ConfiguracaoProvisaoPISCOFINS { Imposto = "Pis" });
            configuracao.ConfiguracoesProvisaoPISCOFINS.Add(new ConfiguracaoProvisaoPISCOFINS { Imposto = "Pis" });

            Assert.Equal("Existe mais de uma configuração para o mesmo imposto na provisão.", Assert.Throws<Exception>(() => servico.SalvarConfiguracao(configuracao)).Message);

            // Removes the duplicate so that the next save is stopped by the F100 rule instead.
            configuracao.ConfiguracoesProvisaoPISCOFINS.RemoveAt(1);
            // Adds two accounting entries, one without and one with a revenue account, and expects
            // the F100 message.
            configuracao.ConfiguracoesContabilizacaoPISCOFINS.Add(new ConfiguracaoContabilizacaoPISCOFINS());
            configuracao.ConfiguracoesContabilizacaoPISCOFINS.Add(new ConfiguracaoContabilizacaoPISCOFINS { ContaReceita = "3.1.1" });

            Assert.Equal("Existe mais de uma configuração para a contabilização do F100 sem a conta de receita.", Assert.Throws<Exception>(() => servico.SalvarConfiguracao(configuracao)).Message);
        }

        /// <summary>
        /// O controle de créditos pela janela, com o banco num PostgreSQL do teste atrás do provider do HANA: o saldo do 1100 da
        /// escrituração de fevereiro, que a de março aponta como a de crédito, passa para março com o desconto já usado; o do crédito
        /// ressarcido em fevereiro passa sem o ressarcimento.
        /// </summary>
        [Fact]
        public void O_controle_de_creditos_traz_pela_janela_o_saldo_do_1100_da_escrituracao_anterior()
        {
            // `Inicio.Conectar` replaces the process-wide connection, so the previous parameter is
            // kept here and put back in `finally`.
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                // The server lives only for this `using` block.
                using (var servidor = new PostgresDeTeste())
                {
                    // Registers the same company name that is passed below as `CompanyDb`.
                    servidor.EmpresaSap("SBODEMOBR");
                    // A null return from `Conectar` is what the test takes as a successful
                    // connection.
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // Seeds the later period pointing at the earlier one through
                    // `PisCofinsSettingIdCredito`. In the earlier period, credit type 101 has 100
                    // found, 30 used as a discount and 70 left, and type 102 has 40 found, 10
                    // refunded and 30 left.
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (7, 'INDUSTRIA TESTE', '11222333000181');
INSERT INTO ""SBO_TaxOne"".""PisCofinsSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2026-02-01', '2026-02-28');
INSERT INTO ""SBO_TaxOne"".""PisCofinsSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""PisCofinsSettingIdCredito"")
  SELECT 7, '2026-03-01', '2026-03-31', ""Id"" FROM ""SBO_TaxOne"".""PisCofinsSetting"" WHERE ""DataInicial"" = '2026-02-01';
INSERT INTO ""SBO_TaxOne"".""PisCofins1100"" (""EntidadeId"", ""DocDate"", ""PeriodoApuracaoCredito"", ""TipoCredito"", ""ValorCreditoApurado"", ""ValorTotalCreditoApurado"",
  ""ValorCreditoDescontoEscrituracao"", ""SaldoCreditoFim"", ""PisCofinsSettingId"")
  SELECT 7, '2026-02-28', '2026-02-01', 101, 100, 100, 30, 70, ""Id"" FROM ""SBO_TaxOne"".""PisCofinsSetting"" WHERE ""DataInicial"" = '2026-02-01';
INSERT INTO ""SBO_TaxOne"".""PisCofins1100"" (""EntidadeId"", ""DocDate"", ""PeriodoApuracaoCredito"", ""TipoCredito"", ""ValorCreditoApurado"", ""ValorTotalCreditoApurado"",
  ""ValorCreditoRessarcimentoEscrituracao"", ""SaldoCreditoFim"", ""PisCofinsSettingId"")
  SELECT 7, '2026-02-28', '2026-02-01', 102, 40, 40, 10, 30, ""Id"" FROM ""SBO_TaxOne"".""PisCofinsSetting"" WHERE ""DataInicial"" = '2026-02-01';");

                    // `Single` fails if the task name is missing or appears twice.
                    var resultado = Tarefas.Todas.Single(t => t.Nome == "Controle de créditos PIS/COFINS (1100/1500)")
                        .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." });

                    // Both rows are carried over, and the expected balance of 100 is the sum of
                    // the two end balances, 70 + 30.
                    Assert.StartsWith("1100: 2 registro(s), saldo 100", resultado);
                    Assert.Contains("1500: 0 registro(s)", resultado);
                    // The 30 discounted in the earlier period is expected as
                    // `ValorCreditoDescontoAnterior` on the later period's type-101 row.
                    Assert.Equal(30m, Connection.Instance.SqlExecuteScalar<decimal>(
                        "SELECT \"ValorCreditoDescontoAnterior\" FROM \"SBO_TaxOne\".\"PisCofins1100\" WHERE \"TipoCredito\" = 101 AND \"PisCofinsSettingId\" = (SELECT \"Id\" FROM \"SBO_TaxOne\".\"PisCofinsSetting\" WHERE \"DataInicial\" = '2026-03-01')"));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                // Clearing the kernel makes the next test build its own instead of reusing this
                // connection's.
                AppExtentions.Kernel = null;
            }
        }

        /// <summary>
        /// O relatório da apuração pela janela, com o banco num PostgreSQL do teste: o serviço lê a entidade, os domínios do regime,
        /// o M200/M600 e os créditos da escrituração e o leiaute dos recursos, e a exportação pede a impressora PDF, que esta máquina não tem.
        /// </summary>
        [Fact]
        public void O_relatorio_da_apuracao_chega_pela_janela_ate_a_impressora_PDF()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            // A fresh folder serves as the task's output `Pasta` and is deleted with its contents
            // in `finally`.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // Seeds one entity and one period whose incidence, contribution type and
                    // cumulative-regime ids are the domain rows the report reads.
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""NomeFantasia"", ""CNPJ"") VALUES (7, 'INDUSTRIA TESTE', 'INDUSTRIA', '11222333000181');
INSERT INTO ""SBO_TaxOne"".""PisCofinsSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""IncidenciaTributariaId"", ""TipoContribuicaoId"", ""RegimeCumulativoId"")
  VALUES (7, '2026-03-01', '2026-03-31', 1, 1, 0);");

                    // The run is expected to get through data loading and fail only at the export,
                    // with an `InvalidOperationException`.
                    var erro = Assert.Throws<InvalidOperationException>(() => Tarefas.Todas.Single(t => t.Nome == "Relatório da apuração PIS/COFINS")
                        .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = pasta }));

                    // The message is expected to name the missing PDF printer.
                    Assert.Contains("Microsoft Print to PDF", erro.Message);
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }
    }
}
