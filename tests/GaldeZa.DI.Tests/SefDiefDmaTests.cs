/*
 * Checks the DMA-BA and DIEF-PA files by looking for fixed-width substrings in what the generators
 * write. Most DMA-BA tests fill an in-memory parameter with movements, pass it to DmaBaArquivo and
 * read back the file it writes into a temporary folder. Two tests run end to end through the UI
 * tasks, which needs a test Postgres server and a connection set on the process-wide connection
 * singleton. Those tests save that singleton first and restore it afterwards. The last test calls
 * Registro11 directly on a list of movements and compares its lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DiefPA.Registros;
using GaldeZa.DI.DmaBA;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// xUnit never runs two tests of the same collection at once, so the tests here that replace
    /// Connection.Instance.ConnectionParameter and AppExtentions.Kernel do not race with other
    /// tests in that collection.
    /// </summary>
    [Collection("Connection")]
    public class SefDiefDmaTests
    {
        /// <summary>Os dados da DMA-BA já carregados, em memória: LoadMovimento não vai ao banco.</summary>
        private sealed class ParametroDmaBaEmMemoria : IParametroDmaBA
        {
            public int EntidadeId { get; set; } = 1;
            /// <summary>
            /// The IE here comes right after the year-month in each record key, as in "01" +
            /// "202403" + "123456789".
            /// </summary>
            public Estabelecimento Estabelecimento { get; set; } = new Estabelecimento { Codigo = 1, Nome = "Empresa Baiana Ltda", Cnpj = "11222333000181", IE = "123456789", UF = "BA" };
            public DateTime DataInicio { get; set; } = new DateTime(2024, 3, 1);
            public DateTime DataFinal { get; set; } = new DateTime(2024, 3, 31);
            public List<Movimento> Movimentos { get; set; } = new List<Movimento>();
            /// <summary>
            /// The first DMA-BA record starts with this CPF and name, so changing them breaks the
            /// StartsWith check in the first test.
            /// </summary>
            public IList<Contabilista> Contabilistas { get; set; } = new List<Contabilista> { new Contabilista { Nome = "Joao Contador", Cpf = "98765432100", Crc = "BA-123456", Uf = "BA" } };
            public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; } = new ApuracaoPeriodoResumo();
            public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; } = new List<ApuracaoPeriodoResumo>();
            public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; } = new List<AjusteApuracaoMovimento>();
            public List<InventarioFiscalItem> InventarioItensInicial { get; set; } = new List<InventarioFiscalItem>();
            public List<InventarioFiscalItem> InventarioItensFinal { get; set; } = new List<InventarioFiscalItem>();
            public List<InventarioFiscal> Inventario { get; set; } = new List<InventarioFiscal>();
            public int Retificadora { get; set; }
            public MotivoPreenchimentoDmaEnum MotivoPreenchimento { get; set; }
            /// <summary>
            /// The default ComObrigacao gives the third identification flag "S" ("NNSN"), while
            /// SemObrigacao gives "N" ("NNNN").
            /// </summary>
            public ObrigacaoPreenchimentoDmaEnum InformacoesContribuinte { get; set; } = ObrigacaoPreenchimentoDmaEnum.ComObrigacao;
            /// <summary>
            /// The identification record writes this date as ddMMyyyy, so it appears as "31122023".
            /// </summary>
            public DateTime EncerramentoBalanco { get; set; } = new DateTime(2023, 12, 31);
            public DateTime DataReferencia { get; set; } = new DateTime(2024, 3, 1);
            public int InventarioFiscalIdInicial { get; set; }
            public int InventarioFiscalIdFinal { get; set; }
            public StatusEstoqueDmaEnum StatusEstoque { get; set; }
            public List<int> OutrasSaidasDentroEstadoParaIgnorar { get; set; } = new List<int>();
            /// <summary>
            /// LoadMovimento does nothing, so the generator works only on the lists the test set up
            /// and never queries a database.
            /// </summary>
            public void LoadMovimento() { }
        }

        /// <summary>
        /// Every movement gets model 55, entry 1, entity 1 and a posting date of 10 March 2024,
        /// inside the parameter's period, plus a non-null Participante. The CST defaults to "0.00",
        /// so only the suspension (x.50) and deferral (x.51) tests pass a different one.
        /// </summary>
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop, string estado, decimal valorContabil, decimal baseIcms, decimal icms, string cst = "0.00") =>
            new Movimento
            {
                IndicadorOperacao = operacao, Cfop = cfop, Estado = estado, Model = "55", CstIcms = cst, DocEntry = 1, Entidade = 1, DocLanc = new DateTime(2024, 3, 10),
                ValorContabil = valorContabil, BaseIcms = baseIcms, ValorIcms = icms, Participante = new Participante()
            };

        /// <summary>O arquivo da DMA-BA é um só fluxo de registros de tamanho fixo, sem quebra de linha.</summary>
        private static string GerarDmaBa(IParametroDmaBA parametro)
        {
            // A new Guid in "N" format gives each run its own folder, so parallel runs or files
            // left behind cannot mix.
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.DmaBa." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                // CreateFile returns the path of the file it wrote, and the name has to end in
                // "adma.txt".
                var arquivo = new DmaBaArquivo(parametro).CreateFile(pasta, "11222333000181");
                Assert.EndsWith("adma.txt", arquivo);
                // The text is read inside the try block, so the return value already exists when
                // the finally block deletes the folder.
                return File.ReadAllText(arquivo);
            }
            finally
            {
                // Deleting with recursive set to true removes the generated file along with the
                // folder.
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>DMA-BA: o registro mestre do responsável, a identificação da empresa, as saídas por operação do período e o 99 que fecha.</summary>
        [Fact]
        public void DmaBaEscreveMestreIdentificacaoESaidasDoPeriodo()
        {
            var parametro = new ParametroDmaBaEmMemoria();
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5102", "BA", 1000m, 1000m, 180m));
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Entrada, "1102", "BA", 500m, 500m, 90m));

            var conteudo = GerarDmaBa(parametro);

            // The file has no line breaks, so the master record must be the first thing in the
            // stream.
            Assert.StartsWith("00DMA  O98765432100Joao Contador", conteudo);
            // The fixed part is the record type "01", then the period 202403 taken from
            // DataInicio, the IE, four flags, the closing date 31122023 and the company name.
            Assert.Contains("01202403123456789NNSN31122023Empresa Baiana Ltda", conteudo);
            // Money is written in 12 digits with two implied decimals: 1000.00 becomes
            // "000000100000". After "S" comes the detail digit "0", because this is an in-state
            // sale.
            Assert.Contains("11202403123456789S001000000100000", conteudo);
            // The 500.00 purchase with CFOP 1102 goes to record 10 with "E", written as
            // "000000050000".
            Assert.Contains("10202403123456789E001000000050000", conteudo);
            // The stream ends with record 99, and nothing may follow it.
            Assert.EndsWith("9900001", conteudo);
        }

        /// <summary>Sem obrigação de preenchimento, a identificação diz que não há informações do contribuinte e os quadros 30 e 31 (CS-DMA) não saem.</summary>
        [Fact]
        public void DmaBaSemObrigacaoDePreenchimentoNaoLevaOsQuadrosCsDma()
        {
            var parametro = new ParametroDmaBaEmMemoria { InformacoesContribuinte = ObrigacaoPreenchimentoDmaEnum.SemObrigacao };
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5102", "BA", 1000m, 1000m, 180m));

            var conteudo = GerarDmaBa(parametro);

            // The third flag turns from "S" to "N" once the parameter is SemObrigacao.
            Assert.Contains("01202403123456789NNNN31122023", conteudo);
            // Because the file is one stream, these checks look for the record type plus the
            // period and IE, so a loose "30" or "31" inside some value cannot match.
            Assert.DoesNotContain("30202403123456789", conteudo);
            Assert.DoesNotContain("31202403123456789", conteudo);
        }

        /// <summary>Saídas por operação: a venda para outro estado vai no detalhamento 1, e a do CFOP interestadual com destino na Bahia fica de fora;
        /// o ICMS diferido (CST x.51) vai no registro 16.</summary>
        [Fact]
        public void DmaBaSeparaSaidasForaDoEstadoESomaODiferimento()
        {
            var parametro = new ParametroDmaBaEmMemoria();
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "6102", "SP", 300m, 300m, 36m));
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "6102", "BA", 700m, 700m, 84m));
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5102", "BA", 100m, 100m, 18m, "0.51"));

            var conteudo = GerarDmaBa(parametro);

            // Only the 300.00 sale to SP shows up with detail "1". The 700.00 sale with CFOP 6102
            // to BA is left out, so the value is 30000 and not 100000.
            Assert.Contains("11202403123456789S101000000030000", conteudo);
            // Record 16 has four zero fields of 12 digits, then 18.00 ("000000001800"), the ICMS
            // of the single movement with CST 0.51.
            Assert.Contains("16202403123456789" + string.Concat(Enumerable.Repeat("000000000000", 4)) + "000000001800", conteudo);
        }

        /// <summary>No registro 09 de cada UF, a venda a não contribuinte (6108) vai nas colunas do não contribuinte e fica fora das do contribuinte.</summary>
        [Fact]
        public void DmaBaSeparaNoRegistro09AVendaANaoContribuinte()
        {
            var parametro = new ParametroDmaBaEmMemoria();
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "6102", "SP", 300m, 300m, 36m));
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "6108", "SP", 200m, 200m, 0m));

            // For SP the four columns alternate between the 200.00 of the 6108 sale and the 300.00
            // of the 6102 sale: 20000, 30000, 20000, 30000.
            Assert.Contains("09202403123456789SP" + "000000020000" + "000000030000" + "000000020000" + "000000030000", GerarDmaBa(parametro));
        }

        /// <summary>As outras saídas no estado (registro 75) deixam de fora a saída com o ICMS suspenso (CST x.50).</summary>
        [Fact]
        public void DmaBaDeixaASaidaComSuspensaoForaDoRegistro75()
        {
            var parametro = new ParametroDmaBaEmMemoria();
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5927", "BA", 100m, 100m, 18m));
            parametro.Movimentos.Add(Movimento(IndicadorOperacaoEnum.Saida, "5927", "BA", 50m, 50m, 0m, "0.50"));

            // The two 5927 sales add up to 150.00, but the one with CST 0.50 is dropped, so the
            // record holds only 100.00 ("000000010000").
            Assert.Contains("75202403123456789000000010000", GerarDmaBa(parametro));
        }
    
        /// <summary>
        /// A DMA-BA pela janela, em novembro: a venda cancelada (CANCELED 'Y', com o seu documento de cancelamento 'C'), que a sp_GetMovimento
        /// entrega com a situação 02, fica fora das saídas do registro 11; elas são só as da nota que vale.
        /// </summary>
        [Fact]
        public void DmaBaDeixaAVendaCanceladaForaDasSaidas()
        {
            // The connection parameter is a process-wide singleton that Conectar replaces, so it
            // is saved here and put back in the finally block.
            var anterior = Obberel.DI.Connection.Instance.ConnectionParameter;
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.DmaBa." + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    // Conectar has to return null for the test to go on. Any other value makes the
                    // assertion fail before data is inserted.
                    Assert.Null(GaldeZa.UI.Inicio.Conectar(new GaldeZa.UI.Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // The Entidade ID, the responsible person link and the DmaBASetting row for
                    // November 2026 give the DMA-BA task the company, contact and period it reads
                    // from the database. They match the entity "1" and the dates passed to
                    // Executar.
                    servidor.Sql(PostgresDeTeste.VendasDeNovembroComUmaCancelada("BA", 18) + @"INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"", ""MatrizConsolidadora"") VALUES (1, 'Empresa Baiana Ltda', '11222333000181', '123456789', 'BA', 'SBODEMOBR', 1, 1);
INSERT INTO ""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'Joao Contador', '98765432100', 900);
INSERT INTO ""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (1, 1);
INSERT INTO ""DmaBASetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""FinalidadeArquivoId"", ""MotivoPreenchimentoId"", ""ObrigacaoPreenchimentoId"", ""DataEncerramentoBalanco"", ""DataReferencia"", ""InventarioFiscalId"", ""InventarioFiscalIdInicial"")
  VALUES (1, '2026-11-01', '2026-11-30', 0, 1, 1, '2025-12-31', '2026-11-01', 0, 0);");

                    // Single throws unless exactly one task is named "DMA-BA". Executar returns
                    // the path of the generated file, and File.ReadAllText opens it.
                    var conteudo = File.ReadAllText(GaldeZa.UI.Tarefas.Todas.Single(t => t.Nome == "DMA-BA").Executar(new GaldeZa.UI.Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta }));

                    // The period key is now 202611. The only sale amount present is 1000.00, so
                    // the cancelled sale was not added to it.
                    Assert.Contains("11202611123456789S001000000100000", conteudo);
                }
            }
            finally
            {
                // The finally block restores the saved connection and clears the Kernel, so later
                // tests in the collection do not see this test's server.
                Obberel.DI.Connection.Instance.ConnectionParameter = anterior;
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// A DIEF-PA pela janela, em março: as reduções Z do período (MovEcf) chegam ao store e o registro 34 sai com a de cada dia com movimento,
        /// não só a da data do primeiro movimento (a compra do dia 5).
        /// Os registros 14 a 17 levam os estoques de cada um dos quatro inventários da configuração.
        /// </summary>
        [Fact]
        public void DiefPaPelaJanelaEscreveO34DasReducoesZDoPeriodo()
        {
            // This test follows the same save, run and restore pattern as the DMA-BA end-to-end
            // test, with entity 7 in PA.
            var anterior = Obberel.DI.Connection.Instance.ConnectionParameter;
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.DiefPa." + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(GaldeZa.UI.Inicio.Conectar(new GaldeZa.UI.Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // Inventories 1 to 4 have ICMS values 10, 20, 30 and 40. The setting links
                    // them to the initial and final stock of the previous and current years in
                    // that order, which the records 14 to 17 check below relies on. The two MovEcf
                    // rows are reductions 15 and 16, on the 5th and the 10th.
                    servidor.Sql(RessarcimentoDacTests.CompraComIcmsSt + @"
SET search_path TO ""SBO_TaxOne"";
INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"", ""MatrizConsolidadora"") VALUES (7, 'Empresa Paraense Ltda', '11222333000181', '151234567', 'PA', 'SBODEMOBR', 7);
INSERT INTO ""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""Cargo"") VALUES (1, 'Joao Contador', '98765432100', 900);
INSERT INTO ""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (7, 1);
INSERT INTO ""ECF"" (""ID"", ""NSerie"", ""Entidade"", ""Caixa"", ""ModeloDocumentos"") VALUES (1, 'BE0512SC55711234', 7, 1, '2D');
INSERT INTO ""MovEcf"" (""ID"", ""ECF"", ""DataEmissao"", ""ContadorReducaoZ"", ""COOReinicio"", ""COOInicial"", ""COOFinal"", ""GrandeTotalInicial"", ""GrandeTotalFinal"", ""VendaBruta"", ""EcfOrigemImportacao"")
  VALUES (1, 1, '2026-03-05', 15, 1, 100, 120, 0, 350, 350, 0), (2, 1, '2026-03-10', 16, 1, 121, 130, 350, 500, 150, 0);
INSERT INTO ""InventarioFiscalItem"" (""InventarioFiscalId"", ""Item"", ""CodPropriedade"", ""ValorIcms"") VALUES (1, 'A001', '1', 10), (2, 'A001', '1', 20), (3, 'A001', '1', 30), (4, 'A001', '1', 40);
INSERT INTO ""DiefPaSetting"" (""Id"", ""EntidadeId"", ""DataInicial"", ""DataFinal"", ""TipoDeclaracaoId"", ""PossuiMovimento"", ""TipoTributacaoId"", ""FormaEscrituracaoId"", ""TipoContribuinteId"",
  ""EstoqueIncialAnterior"", ""EstoqueFinalAnterior"", ""EstoqueIncialAtual"", ""EstoqueFinalAtual"")
  VALUES (1, 7, '2026-03-01', '2026-03-31', 0, 1, 0, 0, 0, 1, 2, 3, 4);");

                    // File.ReadAllLines is used because the DIEF-PA file is line-based, unlike the
                    // DMA-BA stream.
                    var linhas = File.ReadAllLines(GaldeZa.UI.Tarefas.Todas.Single(t => t.Nome == "DIEF-PA").Executar(new GaldeZa.UI.Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = pasta }));

                    // Each record 34 key is "8834", the serial padded to 20 characters and the
                    // reduction counter in 4 digits, so Substring(0, 28) keeps only those parts.
                    // Both counters 0015 and 0016 must appear in that order. In the next check
                    // each record 14 to 17 line has four 14-digit fields: inventory 1 gives 10.00
                    // ("00000000001000") in the first and last fields and zeros in between. The
                    // filter on l[3] between '4' and '7' picks exactly the 8814 to 8817 lines.
                    Assert.Equal(new[] { "8834" + "BE0512SC55711234".PadRight(20) + "0015", "8834" + "BE0512SC55711234".PadRight(20) + "0016" }, linhas.Where(l => l.StartsWith("8834")).Select(l => l.Substring(0, 28)));
                    // os estoques dos registros 14 a 17: cada um do seu inventário da configuração (1 a 4), não todos do inventário final atual
                    Assert.Equal(new[] { "881400000000001000000000000000000000000000000000000000001000", "881500000000002000000000000000000000000000000000000000002000",
                        "881600000000003000000000000000000000000000000000000000003000", "881700000000004000000000000000000000000000000000000000004000" },
                        linhas.Where(l => l.StartsWith("881") && l[3] >= '4' && l[3] <= '7'));
                }
            }
            finally
            {
                Obberel.DI.Connection.Instance.ConnectionParameter = anterior;
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>DIEF-PA, registro 11: as operações do período somadas por CFOP, sem as canceladas nem os modelos 03, 3A, 3B e 99.
        /// (O registro 10, que o abre no arquivo, lê o tipo de logradouro e o município no banco.)</summary>
        [Fact]
        public void DiefPaRegistro11SomaOsMovimentosPorCfopSemCanceladosNemModelosForaDaDief()
        {
            // Both the cancelled movement and the model 99 coupon use 999.00, so either one
            // leaking into a sum would show clearly.
            var cancelado = Movimento(IndicadorOperacaoEnum.Saida, "5102", "PA", 999m, 999m, 99m);
            cancelado.Situacao = "02";
            var cupom = Movimento(IndicadorOperacaoEnum.Saida, "5102", "PA", 999m, 999m, 99m);
            cupom.Model = "99";
            var movimentos = new List<Movimento>
            {
                Movimento(IndicadorOperacaoEnum.Saida, "6102", "SP", 200m, 200m, 24m),
                Movimento(IndicadorOperacaoEnum.Saida, "5102", "PA", 100m, 100m, 18m),
                Movimento(IndicadorOperacaoEnum.Saida, "5102", "PA", 50m, 50m, 9m),
                cancelado,
                cupom
            };

            // StringBuilderSped wraps a plain StringBuilder, so the registro writes to memory and
            // needs no file or database.
            var texto = new StringBuilderSped(new System.Text.StringBuilder());
            // Registro11 receives an empty list of IRegistroMovimentoGia. Only the movements
            // passed to Append feed the lines.
            new Registro11(new List<IRegistroMovimentoGia>()).Append(texto, movimentos);
            // Empty entries are dropped, so a line break at the end does not add an empty line to
            // the comparison.
            var linhas = texto.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // CFOP 5102 adds 100.00 and 50.00 into 150.00 for both the accounting value and the
            // base, and 18.00 and 9.00 into 27.00 of ICMS, followed by two zero fields. CFOP 6102
            // carries 200.00, 200.00 and 24.00. The lines come out in ascending CFOP order, and no
            // 999.00 appears.
            Assert.Equal(new[]
            {
                "8811" + "5102" + "00000000015000" + "00000000015000" + "00000000002700" + "00000000000000" + "00000000000000",
                "8811" + "6102" + "00000000020000" + "00000000020000" + "00000000002400" + "00000000000000" + "00000000000000"
            }, linhas);
        }
    }
}
