/*
 * Integration tests that drive the program's task list, its main window and several services
 * against a PostgreSQL server set up only for these tests, reached through HANA-style connection
 * settings. The class fixture ProgramaConectado starts that server, creates the SBODEMOBR company
 * schema, connects through Inicio.Conectar and seeds entity 7. xUnit shares one fixture instance
 * across every test in the class, and Dispose drops the server and puts back the connection
 * parameters saved beforehand. Each test seeds its own rows with Sql, writes input files or
 * spreadsheets into the temp folder, and runs a task by its display name or calls a service
 * directly. It then checks the returned text or reads rows back from the database. The database is
 * shared, so rows one test inserts stay visible to later tests, and new seeds need ids, taxes and
 * periods that do not clash.
 */
using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>O programa conectado, com as configurações do HANA, a um PostgreSQL só destes testes, com o banco criado pelo início.</summary>
    public sealed class ProgramaConectado : IDisposable
    {
        /// <summary>
        /// Passes raw SQL straight to the test server; tests use it to seed rows before running a
        /// task, so the SQL must match the quoted schema and table names the program reads.
        /// </summary>
        public void Sql(string sql) => _servidor.Sql(sql);

        /// <summary>
        /// Field initializers run before the constructor body, so this captures the shared
        /// Connection singleton's parameters before Inicio.Conectar replaces them, letting Dispose
        /// restore them for other test classes.
        /// </summary>
        private readonly ConnectionParameter _anterior = Connection.Instance.ConnectionParameter;
        private readonly PostgresDeTeste _servidor = new PostgresDeTeste();

        /// <summary>
        /// Sets up the server, then connects, then seeds; the company schema is created before
        /// connecting, under the same name that is passed as CompanyDb.
        /// </summary>
        public ProgramaConectado()
        {
            _servidor.EmpresaSap("SBODEMOBR");
            // A non-null result from Conectar fails the fixture, and with it every test in the
            // class.
            Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = _servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
            // Entity 7 is the default entity of Executar; its CNPJ root 11222333 is what the
            // replication test matches the branch against.
            _servidor.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"") VALUES (7, 'INDUSTRIA PERNAMBUCANA', '11222333000181', '123456789');");
        }

        public void Dispose()
        {
            // The finally restores the previous connection parameters even when disposing the
            // server throws.
            try { _servidor.Dispose(); }
            finally { Connection.Instance.ConnectionParameter = _anterior; }
        }
    }

    /// <summary>As importações e os relatórios do SPED Fiscal, da apuração e do CIAP pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class SpedImportacoesBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        /// <summary>
        /// xUnit injects the single shared fixture; tests use it only to run seed SQL.
        /// </summary>
        public SpedImportacoesBancoTests(ProgramaConectado programa) => _programa = programa;

        /// <summary>
        /// Finds the task by exact display name (Single throws if none or several match) and runs
        /// it for entity "7" over January 2024. The pasta argument is a file for the import tasks
        /// and a folder for the others, and the task's text output is returned.
        /// </summary>
        private static string Executar(string tarefa, string pasta) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = pasta });

        /// <summary>
        /// Writes the lines to a uniquely named file in the temp folder with the given extension;
        /// the caller deletes it in a finally.
        /// </summary>
        private static string Arquivo(string extensao, params string[] linhas)
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extensao);
            File.WriteAllLines(arquivo, linhas);
            return arquivo;
        }

        /// <summary>Os índices de participação lidos do arquivo (sem o cabeçalho) são gravados e voltam do banco.</summary>
        [Fact]
        public void IndicesDeParticipacaoDoArquivoSaoGravados()
        {
            // A header line plus two municipality lines, with dates written as DDMMYYYY and each
            // field ending in a pipe.
            var arquivo = Arquivo(".txt", "CODIGO|MUNICIPIO|DATA|", "2611606|RECIFE|01012024|", "2607901|JABOATAO|01012024|");
            try
            {
                var saida = Executar("SPED Fiscal – índice de participação dos municípios", arquivo);

                // The output has only two lines, so the header was skipped, and "01012024" comes
                // back as "01/01/2024". Splitting with StringSplitOptions.None keeps empty
                // entries, so a trailing line break in the output would fail the comparison.
                Assert.Equal(new[] { "2611606 RECIFE 01/01/2024", "2607901 JABOATAO 01/01/2024" }, saida.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>
        /// Pelo botão da janela, na thread dela e com o seu contexto de sincronização, como no programa: a pasta de saída que nomeia o arquivo da importação não vira pasta; o
        /// arquivo que existe é importado e a caixa do resultado mostra o que foi gravado; o que não existe dá o erro e nenhuma pasta com o seu nome. A planilha do G126, digitada
        /// em pt-BR, é importada sem que a janela congele (o prazo), e cada bem do encerramento do CIAP recebe as linhas do seu código.
        /// </summary>
        [Fact]
        public void A_janela_importa_o_arquivo_nomeado_na_pasta_de_saida()
        {
            // Seeds a February closing with goods MAQ01 and MAQ02 for the G126 step at the end;
            // each detail row finds its closing by DataRefIn = 2024-02-01.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""CiapEncerramento"" (""EntidadeId"", ""DataRefIn"", ""DataReffn"") VALUES (7, '2024-02-01', '2024-02-29');
INSERT INTO ""SBO_TaxOne"".""CiapEncerramentoDetalhe"" (""CiapEncerramentoId"", ""CodBem"") SELECT ""Id"", 'MAQ01' FROM ""SBO_TaxOne"".""CiapEncerramento"" WHERE ""DataRefIn"" = '2024-02-01';
INSERT INTO ""SBO_TaxOne"".""CiapEncerramentoDetalhe"" (""CiapEncerramentoId"", ""CodBem"") SELECT ""Id"", 'MAQ02' FROM ""SBO_TaxOne"".""CiapEncerramento"" WHERE ""DataRefIn"" = '2024-02-01';");
            // One municipality line, so the result box must start with CARUARU after the first
            // click.
            var arquivo = Arquivo(".txt", "CODIGO|MUNICIPIO|DATA|", "2604106|CARUARU|01012024|");
            // Same random name as the text file with another extension; nothing ever writes this
            // .csv, so it names a file that does not exist.
            var inexistente = Path.ChangeExtension(arquivo, ".csv");
            // The G126 spreadsheet reuses the random name with .xlsx and is written just below,
            // before the window starts.
            var g126 = Path.ChangeExtension(arquivo, ".xlsx");
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(g126)))
            {
                // The sheet is named after the G126 table, and row 1 holds the field descriptions
                // as column headers.
                var folha = planilha.Workbook.Worksheets.Add(Ciap.CiapEncerramentoG126.Definition.TableName);
                // Values are typed the pt-BR way, with decimal commas and dd/MM/yyyy dates. MAQ02
                // comes first in the sheet, but the expected output lists MAQ01 first, so the
                // result does not follow sheet order.
                var linhas = new[]
                {
                    new[] { Ciap.CiapEncerramentoG126.FieldsDescription.CodProduto, Ciap.CiapEncerramentoG126.FieldsDescription.DataInicio, Ciap.CiapEncerramentoG126.FieldsDescription.DataFinal,
                        Ciap.CiapEncerramentoG126.FieldsDescription.NumeroParcela, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaICMS, Ciap.CiapEncerramentoG126.FieldsDescription.ValorSaidasTributada,
                        Ciap.CiapEncerramentoG126.FieldsDescription.ValorTotalSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.IndicePercSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaApropriada },
                    new[] { "MAQ02", "01/02/2024", "29/02/2024", "3", "25,75", "600,50", "1000,00", "0,6005", "15,46" },
                    new[] { "MAQ01", "01/02/2024", "29/02/2024", "1", "40,50", "750,00", "1000,00", "0,75", "30,38" }
                };
                // EPPlus cells are 1-based, hence the +1 on both row and column.
                for (var l = 0; l < linhas.Length; l++)
                    for (var c = 0; c < linhas[l].Length; c++)
                        folha.Cells[l + 1, c + 1].Value = linhas[l][c];
                // Writes the package to the path given by the FileInfo, so the file exists before
                // the window tries to import it.
                planilha.Save();
            }
            // Holds any exception raised on the window thread; an assertion that fails there would
            // otherwise not fail the test.
            Exception erro = null;
            // The window runs on its own thread so it can get an STA apartment and a Windows Forms
            // synchronization context, as the program has.
            var thread = new System.Threading.Thread(() =>
            {
                // Set before the window is created, so continuations posted by the window's code
                // return to this thread.
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
                try
                {
                    using (var janela = new JanelaPrincipal("GaldeZa", null))
                    {
                        janela.Show();
                        // Controls are picked by type in Controls order: caixas[0] is the input
                        // path and caixas[1] the result box, datas[0] the start date and datas[1]
                        // the end date.
                        var caixas = janela.Controls.OfType<System.Windows.Forms.TextBox>().ToList();
                        var datas = janela.Controls.OfType<System.Windows.Forms.DateTimePicker>().ToList();
                        var tarefas = janela.Controls.OfType<System.Windows.Forms.ListBox>().Single();
                        var executar = janela.Controls.OfType<System.Windows.Forms.Button>().Single();
                        // The combo box's text carries the entity id, here the seeded entity 7.
                        janela.Controls.OfType<System.Windows.Forms.ComboBox>().Single().Text = "7";
                        datas[0].Value = new DateTime(2024, 1, 1);
                        datas[1].Value = new DateTime(2024, 1, 31);
                        tarefas.SelectedItem = Tarefas.Todas.Single(t => t.Nome == "SPED Fiscal – índice de participação dos municípios");

                        caixas[0].Text = arquivo;
                        // The assertion on the next line reads the result box right away, so the
                        // task's output must already be there when PerformClick returns.
                        executar.PerformClick();
                        Assert.StartsWith("2604106 CARUARU 01/01/2024", caixas[1].Text);

                        caixas[0].Text = inexistente;
                        executar.PerformClick();
                        // A missing input file shows up as the exception's type name in the result
                        // box rather than as a thrown exception.
                        Assert.Contains("FileNotFoundException", caixas[1].Text);
                        // The path names a file, so the task must not create a folder with that
                        // name when the file is missing.
                        Assert.False(Directory.Exists(inexistente));

                        // The end moves to 29 February before the start moves to 1 February, so
                        // the two pickers never hold a start later than the end.
                        datas[1].Value = new DateTime(2024, 2, 29);
                        datas[0].Value = new DateTime(2024, 2, 1);
                        tarefas.SelectedItem = Tarefas.Todas.Single(t => t.Nome == "CIAP – G126 (planilha)");
                        caixas[0].Text = g126;
                        executar.PerformClick();
                        // Both goods of the February closing receive their own sheet row, and the
                        // ICMS and appropriated values come back as typed in pt-BR.
                        Assert.StartsWith("MAQ01: MAQ01 parcela 1; ICMS 40,50; apropriada 30,38" + Environment.NewLine + "MAQ02: MAQ02 parcela 3; ICMS 25,75; apropriada 15,46", caixas[1].Text);
                    }
                }
                catch (Exception ex)
                {
                    // Caught here and rethrown on the test thread after Join.
                    erro = ex;
                }
            }) { IsBackground = true };
            try
            {
                // Windows Forms controls need a single-threaded apartment, and SetApartmentState
                // only works before Start.
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                // If the window hangs, Join returns false after one minute and the test fails with
                // this message; IsBackground keeps a hung thread from holding the process open.
                Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "A janela não respondeu ao Executar.");
                // ExceptionDispatchInfo rethrows the window thread's exception with its original
                // stack trace.
                if (erro != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(erro).Throw();
            }
            finally
            {
                // Only the two written files are deleted; the .csv path was never created.
                File.Delete(arquivo);
                File.Delete(g126);
            }
        }

        /// <summary>Os bens do CIAP do arquivo são gravados com as parcelas de crédito que faltam apropriar.</summary>
        [Fact]
        public void BensDoCiapDoArquivoSaoGravadosComAsParcelas()
        {
            // Semicolon-separated header and one good: 4 installments, Icms 4800, SaldoAnterior
            // 800, SaldoAcumulado 4000.
            var arquivo = Arquivo(".csv", "Entidade;TipoBem;CodBem;Descricao;Ordem;Lre;Folha;Item;Data;Parcelas;Icms;SaldoAnterior;SaldoAcumulado;Conta;CentroCusto;Funcao;VidaUtil",
                "7;1;MAQ01;Torno CNC;1;10;20;MAQ01;2024-01-31;4;4800;800;4000;1.2.01;;;0");
            try
            {
                // 4000 matches the row's SaldoAcumulado, which is also Icms 4800 minus
                // SaldoAnterior 800; replacing commas with dots makes the check independent of the
                // decimal separator.
                Assert.Equal("MAQ01 Torno CNC: 4 parcelas de 4000.00", Executar("CIAP – bens (arquivo)", arquivo).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As linhas da planilha do registro 1601 vão à entidade e voltam do banco no período; a linha sem data fica de fora.</summary>
        [Fact]
        public void Registros1601DaPlanilhaSaoGravadosNaEntidade()
        {
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            // Row 1 of the sheet uses the 1601 field descriptions as headers.
            var colunas = new[] { SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.DataOperacao, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.CodigoParticipantePagador,
                SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.CodigoParticipanteIntermediador, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalBrutoVendas,
                SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalBrutoPrestacaoServico, SpedFiscal.Dominio.Bloco1.SpedFiscal1601.FieldsDescription.ValorTotalDeduzido };
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = planilha.Workbook.Worksheets.Add("1601");
                // The second data row has an empty date and is expected to be left out of the
                // output.
                var linhas = new[] { colunas, new[] { "2024-01-15", "CIELO", "ADQ01", "1500,50", "0", "0" }, new[] { "", "SEM DATA", "", "9", "9", "9" } };
                for (var l = 0; l < linhas.Length; l++)
                    for (var c = 0; c < colunas.Length; c++)
                        folha.Cells[l + 1, c + 1].Value = linhas[l][c];
                planilha.Save();
            }
            try
            {
                // The only line out is the dated row, with 2024-01-15 shown as 15/01/2024 and the
                // zero service value as 0,00.
                Assert.Equal("15/01/2024 CIELO: vendas 1500,50 e serviços 0,00", Executar("SPED Fiscal – registro 1601 (planilha)", arquivo));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>As informações adicionais da entidade são replicadas só às entidades da mesma raiz de CNPJ.</summary>
        [Fact]
        public void InformacoesAdicionaisVaoAsFiliaisDaMesmaRaiz()
        {
            // Entity 8 shares root 11222333 but is written with dots, slash and dash; entity 9 has
            // another root. Entity 7 gets one additional-information row to replicate.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (8, 'INDUSTRIA PERNAMBUCANA FILIAL', '11.222.333/0002-62'), (9, 'OUTRA EMPRESA', '99888777000100');
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoInfAdicionalAutomatico"" (""EntidadeId"", ""CodInfAdicional"", ""Descricao"", ""CodCFOP"") VALUES (7, 'PE000001', 'Diferimento', '5101');");

            // Only entity 8 is listed, so the punctuated CNPJ still matched the root and entity 9
            // was skipped.
            Assert.Equal("Entidade 8: 1 informações adicionais", Executar("Apuração ICMS – informações adicionais (replicar às filiais)", Path.GetTempPath()));
        }

        /// <summary>As linhas G126 da planilha (o total das saídas escrito com ponto de milhar e vírgula) vão ao bem do encerramento do CIAP do período; o encerramento do G126 calcula o índice e a parcela apropriada.</summary>
        [Fact]
        public void G126DaPlanilhaEntraNoEncerramentoDoCiapEECalculado()
        {
            // January closing for entity 7 with good MAQ01, which the G126 row must match by code.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""CiapEncerramento"" (""EntidadeId"", ""DataRefIn"", ""DataReffn"") VALUES (7, '2024-01-01', '2024-01-31');
INSERT INTO ""SBO_TaxOne"".""CiapEncerramentoDetalhe"" (""CiapEncerramentoId"", ""CodBem"") SELECT ""Id"", 'MAQ01' FROM ""SBO_TaxOne"".""CiapEncerramento"";");
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var colunas = new[] { Ciap.CiapEncerramentoG126.FieldsDescription.CodProduto, Ciap.CiapEncerramentoG126.FieldsDescription.DataInicio, Ciap.CiapEncerramentoG126.FieldsDescription.DataFinal,
                Ciap.CiapEncerramentoG126.FieldsDescription.NumeroParcela, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaICMS, Ciap.CiapEncerramentoG126.FieldsDescription.ValorSaidasTributada,
                Ciap.CiapEncerramentoG126.FieldsDescription.ValorTotalSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.IndicePercSaidas, Ciap.CiapEncerramentoG126.FieldsDescription.ValorParcelaApropriada };
            // The total outgoing value uses a dot for thousands and a comma for decimals; the
            // index and the appropriated installment are left at zero for the closing step to
            // compute.
            var valores = new[] { "MAQ01", "2024-01-01", "2024-01-31", "1", "40", "750", "1.000,00", "0", "0" };
            using (var planilha = new OfficeOpenXml.ExcelPackage(new FileInfo(arquivo)))
            {
                var folha = planilha.Workbook.Worksheets.Add(Ciap.CiapEncerramentoG126.Definition.TableName);
                for (var c = 0; c < colunas.Length; c++)
                {
                    folha.Cells[1, c + 1].Value = colunas[c];
                    folha.Cells[2, c + 1].Value = valores[c];
                }
                planilha.Save();
            }
            try
            {
                // The import stores the sheet values as given: ICMS 40 and appropriated 0.
                Assert.Equal("MAQ01: MAQ01 parcela 1; ICMS 40.00; apropriada 0.00", Executar("CIAP – G126 (planilha)", arquivo).Replace(',', '.'));
                // The closing computes index 750 / 1000 = 0.7500 and appropriated 40 × 0.75 =
                // 30.00, which only holds if "1.000,00" was read as one thousand.
                Assert.Equal("MAQ01: parcela 1; índice 0.7500; apropriada 30.00", Executar("CIAP – encerramento G126", arquivo).Replace(',', '.'));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>O CIAP da entidade no período: o serviço calcula o índice das saídas (sem movimento, zero), apropria a parcela aberta do bem, baixa o saldo do bem e fecha o encerramento.</summary>
        [Fact]
        public void ApropriacaoDoCiapFechaOEncerramentoEApropriaAParcelaDoBem()
        {
            // Entity 17 is kept apart from entity 7. It has an open January period, a closing CFOP
            // 5102, good PRENSA with 4800 of accumulated ICMS balance, and a single open
            // installment 1 with 100 planned.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (17, 'INDUSTRIA DO CIAP', '33444555000199', '987654321', 'SBODEMOBR', 1);
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodo"" (""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (17, 1, '2024-01-01', '2024-01-31', 0);
INSERT INTO ""SBO_TaxOne"".""CiapCfopsEncerramento"" (""EntidadeId"", ""Cfop"") VALUES (17, '5102');
INSERT INTO ""SBO_TaxOne"".""CiapBem"" (""EntidadeId"", ""TipoBem"", ""CodBem"", ""DescricaoBem"", ""NumeroOrdem"", ""Parcelas"", ""ValorICMS"", ""SaldoICMSAcumulado"") VALUES (17, 1, 'PRENSA', 'Prensa hidraulica', '1', 48, 4800, 4800);
INSERT INTO ""SBO_TaxOne"".""CiapBemMovCreditos"" (""CiapBemId"", ""DataMov"", ""ParcelaId"", ""ParcelaStatusId"", ""ValorPrevistoApropriacao"") SELECT ""ID"", '2024-01-31', 1, 0, 100 FROM ""SBO_TaxOne"".""CiapBem"" WHERE ""CodBem"" = 'PRENSA';
INSERT INTO ""SBO_TaxOne"".""CiapEncerramento"" (""EntidadeId"", ""PeriodoId"", ""DataRefIn"", ""DataReffn"") SELECT 17, ""ID"", '2024-01-01', '2024-01-31' FROM ""SBO_TaxOne"".""ApuracaoPeriodo"" WHERE ""Entidade"" = 17;");

            // Called directly rather than through Executar because it runs for entity 17, not 7.
            var saida = Tarefas.Todas.Single(t => t.Nome == "CIAP – apropriação dos créditos").Executar(new Execucao { Entidade = "17", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = Path.GetTempPath() });

            // With no movement in the period the index and the appropriated value are zero, yet
            // the closing still ends as Fechado. The regex accepts either decimal separator.
            Assert.Matches(@": índice 0[.,]0000, apropriado 0[.,]00, Fechado$", saida);
            var bem = DBTaxOne.GetAll<Ciap.CiapBem>(new System.Collections.Generic.KeyValuePair<string, object>(Ciap.CiapBem.FieldsName.EntidadeId, 17)).Single();
            // 4800 − 100 = 4700: the good's balance drops by the installment's planned 100 even
            // though zero was appropriated.
            Assert.Equal(4700m, bem.SaldoICMSAcumulado);
            // The good's single credit movement is now marked as appropriated.
            Assert.Equal(Ciap.CiapBemMovCreditosStatusEnum.Apropriada, bem.CiapBemMovCreditosList.Single().ParcelaStatusEnum);
        }

        /// <summary>
        /// Os arquivos do Bloco G da pasta (bens 0300/0305, plano de contas 0500 e centros de custo 0600) vão ao período do Bloco G da
        /// entidade; importados de novo, substituem os que o período tem, no mesmo período. O movimento G125 de um bem que não está
        /// nos bens fica de fora, com a sua nota (G130/G140), e os movimentos seguintes entram.
        /// </summary>
        [Fact]
        public void BlocoGDaPastaEntraNoPeriodoDaEntidade()
        {
            // Entity 7's January Bloco G period, which the import fills.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""BlocoGPeriodo"" (""EntidadeId"", ""DataInicio"", ""DataFim"") VALUES (7, '2024-01-01', '2024-01-31');");
            // A unique folder, because the task reads every file in it.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.BlocoG." + Guid.NewGuid().ToString("N"))).FullName;
            // Three 0300 goods (MAQ01, PECA01 under MAQ01, MAQ02), each 0305 line following its
            // good.
            File.WriteAllLines(Path.Combine(pasta, "bens.txt"), new[] { "|0300|MAQ01|1|Torno CNC||1.2.01|48|", "|0305|CC01|Usinagem|120|", "|0300|PECA01|2|Peca do torno|MAQ01|1.2.01|48|", "|0300|MAQ02|1|Fresa||1.2.02|48|", "|0305|CC02|Fresagem|120|" });
            File.WriteAllLines(Path.Combine(pasta, "contas.txt"), new[] { "|0500|01012024|01|A|5|1.2.01|Maquinas e equipamentos|", "|0500|01012024|01|A|5|1.2.02|Ferramentas|" });
            File.WriteAllLines(Path.Combine(pasta, "centros.txt"), new[] { "|0600|01012024|CC01|Usinagem|", "|0600|01012024|CC02|Fresagem|" });
            // The first G125 refers to MAQ99, which is not among the goods; its G130 and G140
            // lines follow it. The last G125 refers to MAQ01.
            File.WriteAllLines(Path.Combine(pasta, "movimentos.txt"), new[] { "|G001|0|", "|G110|01012024|31012024|0|0|500,00|1000,00|0,50000000|0|0|",
                "|G125|MAQ99|10012024|IM|480,00|0|0|0|0|0|", "|G130|0|FORN01|55|1|123||10012024|", "|G140|1|MAQ99|", "|G125|MAQ01|15012024|SI|960,00|0|0|0|1|20,00|" });
            try
            {
                var primeira = Executar("SPED Fiscal – importação do Bloco G", pasta);

                // Counts come from 0300, 0500 and 0600 lines: 3, 2 and 2.
                Assert.EndsWith(": 3 bens, 2 contas, 2 centros de custo", primeira);
                // Importing again gives the same summary, because the goods, accounts and cost
                // centres replace the ones already in the period.
                Assert.Equal(primeira, Executar("SPED Fiscal – importação do Bloco G", pasta));
                // Assert.Single shows that both imports wrote into one period for entity 7.
                var bens = Assert.Single(DBTaxOne.GetAll<SpedFiscal.BlocoGImport.BlocoGPeriodo>(new System.Collections.Generic.KeyValuePair<string, object>(SpedFiscal.BlocoGImport.BlocoGPeriodo.FieldsName.EntidadeId, 7))).Items;
                // Only MAQ01's SI movement remains, with 960,00 and 20,00 read as decimals;
                // MAQ99's movement and note are gone. The invariant format makes the expected text
                // culture independent.
                Assert.Equal(new[] { "MAQ01 SI 960.00 parcela 20.00 NF 0" }, bens.SelectMany(b => DBTaxOne.GetAll<SpedFiscal.BlocoGImport.BlocoGMovimento>(new System.Collections.Generic.KeyValuePair<string, object>(SpedFiscal.BlocoGImport.BlocoGMovimento.FieldsName.BlocoGItemId, b.Id))
                    .Select(m => FormattableString.Invariant($"{b.CodigoItem} {m.TipoMovimento} {m.ValorIcmsOperacaoPropria:0.00} parcela {m.ValorParcela:0.00} NF {m.NumeroNf}"))));
            }
            finally
            {
                // Recursive delete removes the folder together with the four input files.
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O ajuste do ICMS diferido: um por documento e CFOP cuja utilização é a da configuração, com o ICMS diferido em "outros"; o documento de outra utilização fica de fora.</summary>
        [Fact]
        public void AjustesDoIcmsDiferidoSaoGravadosPorDocumentoDaUtilizacao()
        {
            // Builds an outgoing 5101 movement for entity 7 whose Serial equals its DocEntry.
            Sped.Movimento Nota(int docEntry, int utilizacao, decimal diferido) => new Sped.Movimento
            {
                IndicadorOperacao = Sped.IndicadorOperacaoEnum.Saida, Entidade = 7, DocEntry = docEntry, Serial = docEntry, Cfop = "5101", Utilizacao = utilizacao,
                ValorICMSDiferido = diferido, DocLanc = new DateTime(2024, 1, 10), Participante = new Sped.Participante()
            };
            // An in-memory store whose period id 9001 is the key the ajuste is read back by. The
            // establishment's UF PR selects code PR10000001 for adjustment D01.
            var store = new Apuracao.ApuracaoImpostos.ApuracaoStore
            {
                EntidadeId = 7, ImpostoId = 1, ApuracaoPeriodoId = 9001, DataInicio = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 1, 31),
                Estabelecimento = new Sped.Models.Estabelecimento { UF = "PR" },
                AjusteApuracaoUfs = new System.Collections.Generic.List<ApuracaoAjustes.AjusteApuracaoUF> { new ApuracaoAjustes.AjusteApuracaoUF { AjusteApuracaoID = "D01", UF = "PR", Sefaz = "PR10000001" } },
                AjusteDaApuracaoMov = new System.Collections.Generic.List<Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento>(),
                Movimentos = new System.Collections.Generic.List<Sped.Movimento> { Nota(1, 3, 250.40m), Nota(1, 3, 100m), Nota(2, 4, 80m) }
            };

            // The link ties ICMS diferido with use 3 to adjustment D01, so document 2 has no link.
            new Apuracao.ApuracaoImpostos.ServicoGeracaoAjusteApuracao().AdicionarAjustesICMSDIFERIDO(store, new System.Collections.Generic.List<Impostos.MovimentoAjusteVinculado>
            {
                new Impostos.MovimentoAjusteVinculado { CodAjusteId = "D01", CatImposto = (int)Impostos.TipoImpostoEnum.ICMSDiferido, CodigoUtilizacao = 3 }
            });

            // A single adjustment for period 9001: document 2 is excluded and document 1's lines
            // are summed, 250.40 + 100 = 350.40, into ValorOutros.
            var ajuste = Assert.Single(DBTaxOne.GetAll<ApuracaoAjustes.AjusteApuracaoMovimento>(new System.Collections.Generic.KeyValuePair<string, object>(ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, 9001)));
            Assert.Equal(350.40m, ajuste.ValorOutros);
            Assert.Equal("PR10000001", ajuste.CodigoAjusteSefaz);
        }

        /// <summary>Os ajustes da apuração da entidade vão do primeiro ao último dia do período: o do dia 1º entra, o do dia seguinte ao último fica de fora.</summary>
        [Fact]
        public void AjustesDaApuracaoVaoDoPrimeiroAoUltimoDiaDoPeriodo()
        {
            // One adjustment on the first day of June and one on the first day of July.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""AjusteApuracaoMovimento"" (""Entidade"", ""Imposto"", ""AjusteApuracao"", ""DataDocumento"", ""Valor"") VALUES (7, 1, 'E01', '2024-06-01', 10), (7, 1, 'E01', '2024-07-01', 20);");

            var ajustes = DBTaxOne.CreateObject<ApuracaoAjustes.AjusteApuracaoMovimento>().BuscarAjusteApuracaoMovimentoFiliais(7, new DateTime(2024, 6, 1), new DateTime(2024, 6, 30), false);

            // Only 10 comes back, so 1 June is inside and 1 July outside; filtering on E01 ignores
            // other adjustments already in the shared database.
            Assert.Equal(new[] { 10m }, ajustes.Where(a => a.AjusteApuracao == "E01").Select(a => a.Valor));
        }

        /// <summary>O arquivo de análise da DIME: a identificação da entidade do banco e as saídas do movimento somadas por CFOP.</summary>
        [Fact]
        public void ArquivoDeAnaliseDaDimeSomaAsSaidasPorCfop()
        {
            // Two outgoing SC movements on CFOP 5102, of 600.50 and 400.
            var store = new DimeGiaSpTests.DimeStoreEmMemoria();
            foreach (var valor in new[] { 600.50m, 400m })
                store.Movimentos.Add(new Sped.Movimento { IndicadorOperacao = Sped.IndicadorOperacaoEnum.Saida, Cfop = "5102", Estado = "SC", ValorContabil = valor, BaseIcms = valor, Participante = new Sped.Participante() });
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Dime." + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // GerarArquivo writes into the folder and returns the path of the file it created.
                var arquivo = new DIME.ArquivoAnalise(store).GerarArquivo(pasta, 7, store);
                var texto = File.ReadAllText(arquivo).Replace(',', '.');
                File.Delete(arquivo);

                Assert.Contains("Nome do Contribuinte: Cadastro de Entidade --> Razão Social --> Empresa Catarinense", texto);
                // 600.50 + 400 = 1000.50 summed on CFOP 5102; carriage returns are stripped so the
                // expected text can use \n.
                Assert.Contains("Tipo de Registro: 23\nQuadro: 02\nCFOP: Movimento Fiscal --> CFOP --> 5102\nValor Contábil: Movimento Fiscal --> Soma por CFOP. Valor contábil --> 1000.50", texto.Replace("\r", ""));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>A consulta em PDF só imprime pela impressora "Microsoft Print to PDF"; sem ela, o serviço recusa antes de gerar.</summary>
        [Fact]
        public void ConsultaEmPdfPedeAImpressoraPdf()
        {
            var erro = Assert.Throws<InvalidOperationException>(() => Executar("Apuração de impostos – consulta em PDF", Path.GetTempPath()));

            // The refusal names the PDF printer it asks for.
            Assert.Contains("Microsoft Print to PDF", erro.Message);
        }

        /// <summary>A provisão do imposto apurado: o período fechado da entidade vira, pela configuração de provisão do imposto, a nota de entrada do valor a recolher (OPCH/PCH1), e o histórico guarda o DocEntry.</summary>
        [Fact]
        public void ProvisaoDoPeriodoFechadoLancaANotaDeEntradaDoValorARecolher()
        {
            // OUSR gets its row only if the table is empty, because other tests insert the same
            // user. Tax 41 has a closed February period (status 2) with 1234.56 to pay and a
            // provision setup.
            _programa.Sql($@"
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR', ""UserName"" = '{PostgresDeTeste.Usuario}' WHERE ""ID"" = 7;
INSERT INTO ""SBODEMOBR"".""OUSR"" SELECT 1, '{PostgresDeTeste.Usuario}', 'GALDEZA', 'Y', 1 WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""OUSR"");
INSERT INTO ""SBO_TaxOne"".""Imposto"" (""ID"", ""Tipo"", ""Descricao"") VALUES (41, 1, 'ICMS PE');
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodo"" (""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (7, 41, '2024-02-01', '2024-02-29', 2);
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoDetalhe"" (""PeriodoApuracaoId"", ""ValorRecolher"") SELECT ""ID"", 1234.56 FROM ""SBO_TaxOne"".""ApuracaoPeriodo"" WHERE ""Imposto"" = 41;
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoProvisionamentoImposto"" (""ImpostoId"", ""CodParceiro"", ""NomeParceiro"", ""CFOP"", ""CodSeq"", ""ModelId"", ""CodigoImposto"", ""CodigoConta"", ""Obervacoes"")
  VALUES (41, 'F0001', 'SEFAZ PE', '1949', 1, '39', 'ISENTO', '2.1.3.01', 'ICMS 02/2024');");

            var saida = Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos – provisão do imposto apurado").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 2, 1), Fim = new DateTime(2024, 2, 29), Pasta = Path.GetTempPath() });

            // One provision note for the period.
            Assert.Matches(@"^Período \d+: 1 notas de provisão$", saida);
            // The history row of tax 41's period holds the DocEntry of the generated note.
            var docEntry = Connection.Instance.SqlExecuteScalar<int>(@"SELECT h.""DocEntry"" FROM ""SBO_TaxOne"".""HistoricoContabilizacaoDocumentoGerado"" h JOIN ""SBO_TaxOne"".""ApuracaoPeriodo"" p ON p.""ID"" = h.""ApuracaoId"" WHERE p.""Imposto"" = 41");
            // Header: the setup's partner, the period's last day, the amount to pay and the
            // setup's observation as comments.
            Assert.Equal("F0001 2024-02-29 1234.56 ICMS 02/2024", Connection.Instance.SqlExecuteScalar<string>(
                $@"SELECT ""CardCode"" || ' ' || to_char(""DocDate"", 'YYYY-MM-DD') || ' ' || round(""DocTotal"", 2) || ' ' || ""Comments"" FROM ""SBODEMOBR"".""OPCH"" WHERE ""DocEntry"" = {docEntry}"));
            // Line: the tax description, then the account, CFOP and tax code from the setup.
            Assert.Equal("ICMS PE 2.1.3.01 1949 ISENTO", Connection.Instance.SqlExecuteScalar<string>(
                $@"SELECT ""Dscription"" || ' ' || ""AcctCode"" || ' ' || ""CFOPCode"" || ' ' || ""TaxCode"" FROM ""SBODEMOBR"".""PCH1"" WHERE ""DocEntry"" = {docEntry}"));
        }

        /// <summary>O registro 40 da DCIP: os créditos de DCIP da apuração da DIME (outros créditos com declaração) somados por código Sefaz, com o tipo de crédito e o SAT da relação e o mês do período lidos do banco pelo serviço; o ajuste sem declaração fica de fora.</summary>
        [Fact]
        public void Registro40DaDcipSomaOsCreditosPorCodigoComOTipoEOSatDaRelacao()
        {
            // A March DCIP period for entity 7, and a relation that maps Sefaz code SC10000010 to
            // DCIP code 21 with SAT 123456789.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""DCIPPeriodo"" (""EntidadeId"", ""DataInicial"") VALUES (7, '2024-03-01');
INSERT INTO ""SBO_TaxOne"".""RelacaoAjusteDCIPOutrosCreditos"" (""EntidadeId"", ""CodigoAjuste"", ""CodigoDCIPOutrosCreditos"", ""NumeroSAT"") VALUES (7, 'SC10000010', '21', '123456789');");
            var store = new DimeGiaSpTests.DimeStoreEmMemoria();
            // Adjustment 101 in group 2, whose SC Sefaz code matches the relation seeded above.
            store.AjusteDaApuracao.Add(new ApuracaoAjustes.AjusteApuracao { ID = "101", Grupo = "2" });
            store.AjusteApuracaoUfs.Add(new ApuracaoAjustes.AjusteApuracaoUF { AjusteApuracaoID = "101", UF = "SC", Sefaz = "SC10000010" });
            // Two movements carry a declaration number; the third, 999, has none and must not
            // reach the total.
            foreach (var (valor, declaracao) in new[] { (300m, "DCIP-77"), (200.50m, "DCIP-78"), (999m, "") })
                store.AjusteDaApuracaoMov.Add(new ApuracaoAjustes.AjusteApuracaoMovimento { AjusteApuracao = "101", UF = "SC", DataDocumento = new DateTime(2024, 3, 10), NumeroDeclaracao = declaracao, Valor = valor });
            var servico = new DCIP.Repositorio.DCIPServico();
            // The period and the relation come from the database through the service; the credits
            // come from the in-memory store.
            var informacoes = new DCIP.Dominio.DCIPInformacoesFiscais
            {
                Entidade = store.Entidade, DCIPPeriodo = servico.ObterDCIPPeriodoPorEntidade(7).Single(), RelacaoAjusteDCIPOutrosCreditos = servico.ObterRelacaoAjusteDCIPOutrosCreditosPorEntidade(7),
                Registros40 = store.ObterCreditosAutorizacaoEspeciais(DIME.Settings.Dominio.TipoCreditoAutorizacaoEspecial.CreditoDCIP)
            };
            var texto = new Sped.StringBuilderSped(new System.Text.StringBuilder());

            new DCIP.Arquivo.Registros.Registro40(informacoes).Append(texto);

            // 300 + 200.50 = 500.50, written as 00000000000050050 with two implied decimals.
            // 202403 is the period's month, 021 is code 21 zero-padded, and the SAT is zero-padded
            // to 15 digits.
            Assert.Equal("  " + "254010930" + "202403" + "040" + "021" + "00000000000050050" + "000000123456789", texto.ToString());
        }

        /// <summary>Os ajustes da planilha: cada linha é gravada com o código da Sefaz do ajuste na UF, o tipo do imposto e a operação (pelo documento; sem ele, pelo grupo do ajuste: crédito é entrada).</summary>
        [Fact]
        public void AjustesDaPlanilhaSaoGravadosComOCodigoDaSefazOImpostoEAOperacao()
        {
            // Tax 43 has type 1. Adjustment 902 is group 2 and has distinct Sefaz codes for SP and
            // RJ.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""Imposto"" (""ID"", ""Tipo"", ""Descricao"") VALUES (43, 1, 'ICMS SP');
INSERT INTO ""SBO_TaxOne"".""AjusteApuracao"" (""ID"", ""Descricao"", ""Grupo"") VALUES ('902', 'Outros creditos', '2');
INSERT INTO ""SBO_TaxOne"".""AjusteApuracaoUF"" (""AjusteApuracaoID"", ""UF"", ""Sefaz"") VALUES ('902', 'SP', 'SP020799'), ('902', 'RJ', 'RJ020001');");
            // Reads every public field of FieldsName, whose values are static, so GetValue(null)
            // yields each column name.
            var colunas = typeof(ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName).GetFields().Select(c => (string)c.GetValue(null)).ToArray();
            // Fills only the known columns, with null in the rest; entity 7, tax 43, adjustment
            // 902 and UF SP are fixed.
            object[] Linha(string data, string valor, string objType, string docEntry) => colunas.Select(c => (object)(
                c == "Entidade" ? "7" : c == "Imposto" ? "43" : c == "AjusteApuracao" ? "902" : c == "UF" ? "SP" : c == "DataDocumento" ? data : c == "Valor" ? valor : c == "ObjType" ? objType : c == "DocEntry" ? docEntry : null)).ToArray();
            // The first row has no document (ObjType and DocEntry 0); the second points to
            // document 13/55.
            var arquivo = EfdContribuicoesApuracaoTests.Planilha("Ajustes", colunas, Linha("2024-01-15", "150,25", "0", "0"), Linha("2024-01-16", "80", "13", "55"));
            try
            {
                // Dots become commas so the values compare the same whatever decimal separator is
                // used.
                var saida = Executar("Apuração ICMS – ajustes da apuração (planilha)", arquivo).Replace('.', ',');

                // SP's code is chosen over RJ's. "imposto 1" is tax 43's type. The row without a
                // document is an entry because group 2 is credit, and the row with a document
                // comes out as Saida.
                Assert.Equal(new[] { "15/01/2024 902 SP020799: 150,25, imposto 1, Entrada", "16/01/2024 902 SP020799: 80,00, imposto 1, Saida" }, saida.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        /// <summary>A contabilização do período fechado: o cenário "imposto a pagar" ativo do tipo do imposto e da entidade lança a dívida do resumo da apuração (débito e crédito nas contas da linha) no último dia do período, e o histórico registra o LCM.</summary>
        [Fact]
        public void ContabilizacaoDoPeriodoFechadoLancaADividaNasContasDoCenario()
        {
            _programa.Sql($@"
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR', ""UserName"" = '{PostgresDeTeste.Usuario}' WHERE ""ID"" = 7;
INSERT INTO ""SBODEMOBR"".""OUSR"" SELECT 1, '{PostgresDeTeste.Usuario}', 'GALDEZA', 'Y', 1 WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""OUSR"");
INSERT INTO ""SBO_TaxOne"".""Imposto"" (""ID"", ""Tipo"", ""Descricao"") VALUES (44, 1, 'ICMS PE');
INSERT INTO ""SBO_TaxOne"".""ImpostoRecolhimento"" (""ImpostoId"", ""Estado"", ""DiasVencimento"") VALUES (44, 'PE', '10');
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodo"" (""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (7, 44, '2024-03-01', '2024-03-31', 2);
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoResumo"" (""Entidade"", ""Imposto"", ""PeriodoApuracao"", ""ValorImpostoRecolher"", ""UF"") SELECT 7, 44, ""ID"", 500, 'PE' FROM ""SBO_TaxOne"".""ApuracaoPeriodo"" WHERE ""Imposto"" = 44;
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacao"" (""TipoImpostoId"", ""EntidadeId"", ""TipoCenario"", ""Status"", ""Observacao"") VALUES (1, 7, 1, 1, 'ICMS 03/2024');
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacaoLinha"" (""CenarioContabilizacaoId"", ""CampoApuracao"", ""CodigoContaDebito"", ""CodigoContaCredito"") SELECT ""Id"", 1, '3.1.1.01', '2.1.3.01' FROM ""SBO_TaxOne"".""CenarioContabilizacao"" WHERE ""EntidadeId"" = 7;");

            var saida = Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos – contabilização").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = Path.GetTempPath() });

            Assert.Matches(@"^Período \d+: 1 lançamentos$", saida);
            // Here the history's DocEntry holds the TransId of the journal entry.
            var transId = Connection.Instance.SqlExecuteScalar<int>(@"SELECT h.""DocEntry"" FROM ""SBO_TaxOne"".""HistoricoContabilizacaoDocumentoGerado"" h JOIN ""SBO_TaxOne"".""ApuracaoPeriodo"" p ON p.""ID"" = h.""ApuracaoId"" WHERE p.""Imposto"" = 44");
            // The memo is the scenario's observation, and the reference date is 31 March, the
            // period's last day.
            Assert.Equal("ICMS 03/2024 2024-03-31", Connection.Instance.SqlExecuteScalar<string>($@"SELECT ""Memo"" || ' ' || to_char(""RefDate"", 'YYYY-MM-DD') FROM ""SBODEMOBR"".""OJDT"" WHERE ""TransId"" = {transId}"));
            // string_agg ordered by Line_ID puts the debit line first; each line carries the full
            // 500.
            Assert.Equal("3.1.1.01 D 500.00|2.1.3.01 C 500.00", Connection.Instance.SqlExecuteScalar<string>(
                $@"SELECT string_agg(""Account"" || CASE WHEN ""Debit"" > 0 THEN ' D ' || round(""Debit"", 2) ELSE ' C ' || round(""Credit"", 2) END, '|' ORDER BY ""Line_ID"") FROM ""SBODEMOBR"".""JDT1"" WHERE ""TransId"" = {transId}"));
        }

        /// <summary>O Bloco K importado do SAP: o saldo do item no fim do período nos depósitos da filial da entidade (não o da outra filial) vai ao K200
        /// do período do Bloco K da entidade, lido de volta; a OWOR da empresa tem os campos de usuário que a importação pede.</summary>
        [Fact]
        public void BlocoKImportaOEstoqueDoSapNoPeriodo()
        {
            // Entity 18 belongs to branch 1. Warehouse 01 (branch 1) has 12 in and 2 out of PA01
            // in January; warehouse 02 (branch 2) has 40 in.
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""CompanyDb"", ""BusinessPlaceId"", ""UserName"") VALUES (18, 'INDUSTRIA DO BLOCO K', '44555666000177', '112233445', 'SBODEMOBR', 1, '" + PostgresDeTeste.Usuario + @"');
INSERT INTO ""SBODEMOBR"".""CINF"" (""CompnyName"", ""Version"") VALUES ('INDUSTRIA DO BLOCO K', 1000230);
INSERT INTO ""SBODEMOBR"".""OUSR"" SELECT 1, '" + PostgresDeTeste.Usuario + @"', 'GALDEZA', 'Y', 1 WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""OUSR"");
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodo"" (""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"") VALUES (18, 1, '2024-01-01', '2024-01-31', 0);
INSERT INTO ""SBODEMOBR"".""OITM"" (""ItemCode"", ""ItemName"", ""InvntryUom"", ""InvntItem"", ""MatType"") VALUES ('PA01', 'Produto acabado', 'UN', 'Y', 4);
INSERT INTO ""SBODEMOBR"".""OWHS"" (""WhsCode"", ""WhsName"", ""BPLid"") VALUES ('01', 'Geral', 1), ('02', 'Outra filial', 2);
INSERT INTO ""SBODEMOBR"".""OINM"" (""TransNum"", ""TransType"", ""CreatedBy"", ""DocDate"", ""ItemCode"", ""Warehouse"", ""InQty"", ""OutQty"") VALUES (1, 59, 1, '2024-01-10', 'PA01', '01', 12, 0), (2, 60, 1, '2024-01-20', 'PA01', '01', 0, 2), (3, 59, 1, '2024-01-15', 'PA01', '02', 40, 0);");

            var saida = Tarefas.Todas.Single(t => t.Nome == "SPED Fiscal – Bloco K (importação da produção)").Executar(new Execucao { Entidade = "18", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = Path.GetTempPath() });

            // 12 − 2 = 10 in branch 1; warehouse 02's 40 stays out. No production orders or
            // third-party items were seeded, so K230 and K250 are zero.
            Assert.Equal(new[] { "K200 PA01: 10.000 (PropriedadeDoInformanteEmSeuPoder)", "K230: 0 ordem(ns); K250: 0 item(ns) industrializado(s) por terceiros" },
                saida.Replace(',', '.').Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }
    }
}
