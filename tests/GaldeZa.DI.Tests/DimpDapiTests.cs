/*
 * xUnit tests for the DAPI and DIMP files, checked line by line on the text they produce. Some
 * tests build the data in memory, through a store or a load that skips the database, and run the
 * file classes directly. Others start a PostgresDeTeste server, connect with Inicio.Conectar, seed
 * rows with SQL, run a task picked by name from Tarefas.Todas and read the file whose path it
 * returns. Those tests change the static Connection.Instance and AppExtentions.Kernel and put them
 * back in finally. Every file is written under a temporary path with a fresh Guid, which is
 * deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DIMP.Arquivo;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so the tests that swap the static
    /// connection never overlap with others in the "Connection" collection.
    /// </summary>
    [Collection("Connection")]
    public class DimpDapiTests
    {
        /// <summary>A DAPI de um store já carregado, em memória: LoadMovimento não vai ao banco.</summary>
        private sealed class DapiStoreEmMemoria : DapiStore, IDapiStore
        {
            /// <summary>
            /// Fills every collection the file blocks may walk with an empty list or array, so a
            /// test only has to set Movimentos.
            /// </summary>
            public DapiStoreEmMemoria()
            {
                // The IE digits without punctuation, 0623079040081, are what the tests expect in
                // the master record and in every field line.
                Entidade = new Entidade { ID = 1, IE = "062.307.904.0081", CNPJ = "11.222.333/0001-81", CnaeId = "4711302" };
                EntidadeId = 1;
                DataInicio = new DateTime(2024, 3, 1);
                // The period end, written as yyyyMMdd, follows the IE in the 00 record and in the
                // 10 lines.
                DataFinal = new DateTime(2024, 3, 31);
                RegimeDeRecolhimetoEnum = RegimeRecolhimetoEnum.DebitoCredito;
                SubstituiDeclaracaoEntregue = true;
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo();
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                AjusteApuracaoIcms = new List<AjusteApuracaoMovimento>();
                AjusteApuracaos = new List<AjusteApuracao>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                MovimentosAjustesVinculados = new List<GaldeZa.DI.Impostos.MovimentoAjusteVinculado>();
                Impostos = new List<GaldeZa.DI.Impostos.Imposto>();
                IdsUtilizacoesConfiguradas = new int[0];
            }

            /// <summary>
            /// Hiding with new alone would only catch calls typed as this class. Because the class
            /// also lists IDapiStore again, calls made through the interface map to this empty
            /// method, so no movements are read from the database.
            /// </summary>
            public new void LoadMovimento() { }
        }

        /// <summary>
        /// Builds a movement with an empty Participante, so code that reads the participant does
        /// not meet a null.
        /// </summary>
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop) =>
            new Movimento { IndicadorOperacao = operacao, Cfop = cfop, Participante = new Participante() };

        /// <summary>
        /// A DAPI pelo seu arquivo: o registro mestre (00) da inscrição e do período, as linhas dos campos (10)
        /// e a última (99) com o total de linhas do arquivo.
        /// </summary>
        [Fact]
        public void ArquivoDapiEscreveMestreCamposETotalDeLinhas()
        {
            var store = new DapiStoreEmMemoria();
            var texto = new System.Text.StringBuilder();
            // Each block of the file appends to the same StringBuilder through StringBuilderSped,
            // in the order Blocos yields them, which gives the whole file as one text.
            foreach (var bloco in new ArquivoDapi(store).Blocos)
                bloco.AppendBlock(new StringBuilderSped(texto));
            // Splits on both CRLF and LF and drops empty entries, so a trailing newline does not
            // add a line to the count checked below.
            var linhas = texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Starts with 00, then the 13 IE digits, then the period end as yyyyMMdd.
            Assert.StartsWith("000623079040081202403310", linhas[0]);
            Assert.Contains("D1S", linhas[0]);
            // Every line between the first and the last must be a field line starting with 10.
            Assert.All(linhas.Skip(1).Take(linhas.Length - 2), l => Assert.StartsWith("10", l));
            Assert.StartsWith("99", linhas.Last());
            // The count in the 99 record includes the 00 and 99 lines themselves, padded to four
            // digits. For example, 00, three 10 lines and 99 must end in 0005.
            Assert.EndsWith(linhas.Length.ToString("0000"), linhas.Last());
        }

        /// <summary>
        /// As compras de dentro de Minas vão à linha 016 (valor contábil, base e imposto creditado nas colunas 01 a 03) e todas as
        /// saídas à linha 065 do total geral; uma coluna sem valor também é escrita, zerada.
        /// </summary>
        [Fact]
        public void DapiEscreveEntradasDentroDoEstadoESaidasTotalGeral()
        {
            var compra = Movimento(IndicadorOperacaoEnum.Entrada, "1102");
            // Values chosen so each amount maps to a fixed 15-digit field with two implied
            // decimals: 1000.00 becomes 000000000100000 and 180.00 becomes 000000000018000.
            compra.ValorContabil = 1000m; compra.BaseIcms = 1000m; compra.ValorIcms = 180m; compra.CstIcms = "000";
            var venda = Movimento(IndicadorOperacaoEnum.Saida, "5102");
            venda.ValorContabil = 500.25m; venda.BaseIcms = 500.25m; venda.ValorIcms = 90.05m; venda.CstIcms = "000";
            // Object initializer after the constructor, so the two movements replace whatever
            // Movimentos held before.
            var store = new DapiStoreEmMemoria { Movimentos = new List<Movimento> { compra, venda } };
            var texto = new System.Text.StringBuilder();
            foreach (var bloco in new ArquivoDapi(store).Blocos)
                bloco.AppendBlock(new StringBuilderSped(texto));
            var linhas = texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Common prefix of a field line: 10, IE digits, period end, then 01. The next five
            // characters are the line number (016, 065) and the column (01, 03, 04).
            const string inicio = "10" + "0623079040081" + "20240331" + "01";
            Assert.Contains(inicio + "01601" + "000000000100000", linhas);
            Assert.Contains(inicio + "01603" + "000000000018000", linhas);
            Assert.Contains(inicio + "01604" + "000000000000000", linhas);
            // 500.25 loses its decimal point and is left-padded: 000000000050025. The tax 90.05
            // below becomes 000000000009005.
            Assert.Contains(inicio + "06501" + "000000000050025", linhas);
            Assert.Contains(inicio + "06503" + "000000000009005", linhas);
        }

        /// <summary>As entradas e as saídas da DAPI são os movimentos dos grupos de CFOP da declaração, de dentro e de fora do estado e do exterior.</summary>
        [Fact]
        public void StoreSeparaEntradasESaidasPelosCfopsDaDapi()
        {
            var compraMg = Movimento(IndicadorOperacaoEnum.Entrada, "1102");
            var energiaSp = Movimento(IndicadorOperacaoEnum.Entrada, "2252");
            var importacao = Movimento(IndicadorOperacaoEnum.Entrada, "3102");
            var vendaMg = Movimento(IndicadorOperacaoEnum.Saida, "5102");
            var exportacao = Movimento(IndicadorOperacaoEnum.Saida, "7101");
            var remessa = Movimento(IndicadorOperacaoEnum.Saida, "5949");
            var semGrupo = Movimento(IndicadorOperacaoEnum.Saida, "5999");
            // Three entry CFOPs from inside the state, from another state and from abroad, and
            // four exits. Of the exits, 5999 is the one expected to belong to no DAPI group.
            var store = new DapiStoreEmMemoria { Movimentos = new List<Movimento> { compraMg, energiaSp, importacao, vendaMg, exportacao, remessa, semGrupo } };

            // Assert.Equal on sequences also checks order, so the store must keep the input order
            // of the movements it selects.
            Assert.Equal(new[] { compraMg, energiaSp, importacao }, store.ObterMovimentosEntrada());
            // The 5999 sale is left out of the exits even though it is a Saida, so the selection
            // goes by CFOP group and not only by the operation indicator.
            Assert.Equal(new[] { vendaMg, exportacao, remessa }, store.ObterMovimentosSaidas());
        }
        /// <summary>
        /// A DAPI pela janela, em novembro: a venda cancelada de Minas (CANCELED 'Y', com o seu documento de cancelamento 'C'), que a
        /// sp_GetMovimento entrega com a situação 02, fica fora das saídas; o total geral (065) é o da nota que vale.
        /// </summary>
        [Fact]
        public void DapiDeixaAVendaCanceladaForaDasSaidas()
        {
            // Keeps the current connection parameters so the finally block can restore them for
            // the other tests.
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dapi-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // Disposing the test server ends the database when the using block ends, after the
                // task has already written its file.
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    // Connects through the HANA server type while pointing at the PostgreSQL test
                    // server. Inicio.Conectar must return null, and any returned value fails the
                    // test.
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // The seed puts the sales with one cancelled note first, then the entity with
                    // the IE used in the prefixes and a DapiSetting row covering the same period
                    // as the run.
                    servidor.Sql(PostgresDeTeste.VendasDeNovembroComUmaCancelada("MG", 18) + @"INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"", ""MatrizConsolidadora"") VALUES (1, 'EMPRESA MINEIRA', '11222333000181', '062.307.904.0081', 'MG', 'SBODEMOBR', 1, 1);
INSERT INTO ""DapiSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""RegimeRecolhimetoId"", ""Fundese"", ""RegimeEspecialFiscal"", ""EscrituraCentralizada"", ""DapiSemMovimento"", ""SubstituiDeclaracaoEntregue"", ""MovimentacaoCafe"", ""ProdutorRural"", ""TermoAceite"")
  VALUES (1, '2026-11-01', '2026-11-30', 1, 0, 0, 0, 0, 0, 0, 0, 1);");

                    // Executar returns the path of the written DAPI. The Execucao period must
                    // match the DapiSetting dates seeded above.
                    var linhas = System.IO.File.ReadAllLines(Tarefas.Todas.Single(t => t.Nome == "DAPI (MG)").Executar(new Execucao { Entidade = "1", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta }));

                    const string inicio = "10" + "0623079040081" + "20261130" + "01";
                    Assert.Contains(inicio + "06501" + "000000000100000", linhas);
                    Assert.Contains(inicio + "06503" + "000000000018000", linhas);
                }
            }
            finally
            {
                // Restores the connection even when an assertion fails, so later tests in the
                // collection do not run against a disposed server.
                Connection.Instance.ConnectionParameter = anterior;
                // Clears the static kernel as well, since it is process-wide state like the
                // connection.
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                System.IO.Directory.Delete(pasta, true);
            }
        }

        /// <summary>A carga da DIMP já preenchida, em memória: nada vai ao banco.</summary>
        private sealed class CargaDimpEmMemoria : IDIMPCargaDeDados
        {
            /// <summary>
            /// The only member the DIMP file reads through this load, filled by the test before the
            /// file is created.
            /// </summary>
            public DIMPEscrituracao DIMPEscrituracao { get; set; }
        }

        /// <summary>
        /// A DIMP pelo seu arquivo: abre com o 0000 da escrituração (versão, finalidade, UF, CNPJ, período)
        /// e fecha com o 9999, que conta todas as linhas do arquivo; as descrições do tipo de ambiente formatam a coluna do ambiente, e não a da finalidade,
        /// as do SmartPOS a coluna SmartPOS do 0200, e não a do terminal, e as do liquidante e do beneficiário as suas colunas do 0002.
        /// </summary>
        [Fact]
        public void ArquivoDimpAbreComAEscrituracaoEFechaComOTotalDeLinhas()
        {
            // Scalar fields of the header record only; no child registers are set, so the file
            // holds just the opening, the closing and what DIMPArquivo writes from an empty
            // escrituração.
            var escrituracao = new DIMPEscrituracao
            {
                Id = 1, EntidadeId = 1, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31),
                CodigoVersao = "09", CodigoFinalidade = 1, UF = "MG", CNPJ = "11222333000181", RazaoSocial = "Intermediadora de Pagamentos",
                TipoAmbiente = 1, MesValidadoh = "032024"
            };
            var pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dimp-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(pasta);
            try
            {
                // CreateFile writes into the given folder and returns the full path of the file.
                var arquivo = new DIMPArquivo(new CargaDimpEmMemoria { DIMPEscrituracao = escrituracao }).CreateFile(pasta, "11222333000181");
                // Empty lines are dropped before counting, so the count compared with 9999 is the
                // count of real records.
                var linhas = System.IO.File.ReadAllLines(arquivo).Where(l => l.Length > 0).ToArray();

                Assert.StartsWith("|0000|09|1|MG|11222333000181|Intermediadora de Pagamentos|", linhas[0]);
                // The 9999 total counts every non-empty line, including 0000 and 9999 themselves.
                Assert.Equal($"|9999|{linhas.Length}|", linhas.Last());
                Assert.Equal("TipoAmbiente", ConstantesDIMP.ObterFormatacaoTipoAmbiente().Key);
                // Checks only the keys of the formatting pairs, which tie each description list to
                // its own column.
                Assert.Equal(new[] { "SmartPOS", "LiquidPertence", "CNPJDetemInform" }, new[] { ConstantesDIMP.ObterFormatacaoSmartPos().Key, ConstantesDIMP.ObterLiquidantePertence().Key, ConstantesDIMP.ObterDetemInfoSeller().Key });
            }
            finally
            {
                System.IO.Directory.Delete(pasta, true);
            }
        }

        /// <summary>Os indicadores da DIMP (IND_COMEX e IND_EXTEMP do 1100, IND_SPLIT do 1115) são booleanos: saem 1 ou 0, sem decimais;
        /// o 1120 leva ao CHAVE_NF a chave da NF-e, não a da NFS-e.</summary>
        [Fact]
        public void ArquivoDimpEscreveOsIndicadoresComoZeroOuUm()
        {
            // IndicadorOperacaoSplitada is true, so the IND_SPLIT field must come out as 1, with
            // no decimal part.
            var registro1115 = new DIMPRegistro1115 { NSU = "NSU001", CodigoAutorizacao = "AUT1", IdTransacao = "TX1", IndicadorOperacaoSplitada = true, BandeiraDoCartao = "01", Hora = "10:35:32", Valor = 100m, NaturezaOperacao = 1, IndicadorJuridicaOperacao = 1 };
            // The 1120 child carries a 44-digit key in ChaveNF, which must appear unchanged as the
            // second field of the 1120 line.
            registro1115.DIMPRegistros1120.Add(new DIMPRegistro1120 { UFDest = "SP", ChaveNF = "35240311222333000181550010000012341000012345" });
            var registro1110 = new DIMPRegistro1110 { CodigoCaptura = "CAP01", DataOperacao = new DateTime(2024, 3, 5), Valor = 100m, Quantidade = 1, CNPJAdquirente = "11222333000181", DIMPRegistros1115 = new List<DIMPRegistro1115> { registro1115 } };
            // The 1100 sets only IndicadorTrasacaoExterior, so IND_COMEX must be 1 and the unset
            // extemporaneous flag must be 0.
            var escrituracao = new DIMPEscrituracao
            {
                DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), CodigoVersao = "09", CodigoFinalidade = 1, UF = "MG", CNPJ = "11222333000181",
                DIMPRegistros1100 = new List<DIMPRegistro1100> { new DIMPRegistro1100 { CodigoInstituicaoParceira = "IP01", CodigoCliente = "CLI01", IndicadorTrasacaoExterior = true, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), Valor = 100m, Quantidade = 1, DIMPRegistros1110 = new List<DIMPRegistro1110> { registro1110 } } }
            };
            var pasta = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dimp-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var linhas = System.IO.File.ReadAllLines(new DIMPArquivo(new CargaDimpEmMemoria { DIMPEscrituracao = escrituracao }).CreateFile(pasta, "11222333000181"));

                // Value is written with a comma and two decimals (100,00) and dates as yyyyMMdd,
                // while the two flags are bare 1 and 0.
                Assert.Contains("|1100|IP01|CLI01|1|0|20240301|20240331|100,00|1|", linhas);
                // Single fails if more than one 1115 line is written, so the one 1115 must produce
                // exactly one line.
                Assert.StartsWith("|1115|NSU001|AUT1|TX1|1|01|", linhas.Single(l => l.StartsWith("|1115|")));
                Assert.StartsWith("|1120|SP|35240311222333000181550010000012341000012345|", linhas.Single(l => l.StartsWith("|1120|")));
            }
            finally
            {
                System.IO.Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// A importação dos registros da DIMP pela janela, com o banco num PostgreSQL do teste: a planilha traz dois clientes (0100) e os seus 0105, dois
        /// meios de captura (0200) e três 0201, dois 1200 com um 1220 cada, um 1100, o seu 1110 e dois 1115, sem a folha do 1120; todos ficam gravados, ligados ao seu pai, e o
        /// arquivo da DIMP que vem depois os escreve, com os 0109 e 0209 do banco sob o seu 0100 e o seu 0200; os valores do 0105 e do 0109 passam do limite de um int.
        /// </summary>
        [Fact]
        public void ImportacaoDaDimpGravaOs1110e1115DaPlanilha()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            // The spreadsheet path doubles as the task input: the import reads it from
            // Execucao.Pasta.
            var planilha = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dimp-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // One sheet per register, named by its code, with a header row first. Children point
            // to parents by the parent's Código, not by row order: the first 0105 belongs to 0100
            // code 2 (CLI02) and the first 1220 to 1200 code 2. A 0105 Valor of 3000000000 is
            // above int.MaxValue (2147483647).
            var folhas = new Dictionary<string, string[][]>
            {
                { "0100", new[] { new[] { "Código", "Código Cliente", "CNPJ", "CPF", "Nome Fantasia", "Endereço", "CEP", "Código Municipio", "UF", "Nome Responsável", "Fone", "Email", "Data Credenciamento", "Indicador Operacao Comercial Pagamento" },
                                  new[] { "1", "CLI01", "11.222.333/0001-81", "", "LOJA UM", "RUA A 1", "30130-000", "3106200", "MG", "ANA", "3133334444", "ana@loja.com", "01/02/2024", "0" },
                                  new[] { "2", "CLI02", "", "123.456.789-09", "LOJA DOIS", "RUA B 2", "30140-000", "3106200", "MG", "BIA", "3133335555", "bia@loja.com", "15/02/2024", "1" } } },
                { "0105", new[] { new[] { "Código", "Código Registro 0100", "CNPJ", "Nome", "Quantidade", "Valor" },
                                  new[] { "1", "2", "33.444.555/0001-66", "SUBCREDENCIADORA DOIS", "2", "0" },
                                  new[] { "2", "1", "22.333.444/0001-55", "SUBCREDENCIADORA UM", "3", "3000000000" } } },
                { "0200", new[] { new[] { "Código", "Código Captura", "Número Lógico Captura", "Tipo Tecnologia", "Terminal", "Marca", "SmartPOS" },
                                  new[] { "1", "CAP01", "LOG01", "1", "1", "MARCA1", "1" },
                                  new[] { "2", "CAP02", "LOG02", "2", "0", "MARCA2", "0" } } },
                { "0201", new[] { new[] { "Código", "Código Registro 0200", "Código Cliente" },
                                  new[] { "1", "1", "CLI01" }, new[] { "2", "2", "CLI01" }, new[] { "3", "2", "CLI02" } } },
                { "1200", new[] { new[] { "Código", "Código Instituição Parceira", "Código Cliente", "Código Meio Captura", "NSU", "Código Autorização", "Id Transação", "Data Operação", "Data Cancelamento", "Tipo Cancelamento", "Valor Original", "Valor Cancelado", "Natureza da Operação", "Natureza Jurídica Origem", "Indicador Tipo Pix" },
                                  new[] { "1", "IP01", "CLI01", "CAP01", "NSU101", "AUT101", "TX101", "06/03/2024", "07/03/2024", "1", "80,00", "80,00", "1", "0", "-1" },
                                  new[] { "2", "IP01", "CLI02", "CAP02", "NSU102", "AUT102", "TX102", "08/03/2024", "09/03/2024", "2", "60,00", "20,00", "2", "1", "0" } } },
                { "1220", new[] { new[] { "Código", "Código Registro 1200", "UF Destinatário", "Chave NF", "CNPJ Destinatário", "CPF Destinatário", "Id Destinatário", "Id Pedido" },
                                  new[] { "1", "2", "SP", "NF2", "44.555.666/0001-77", "", "DEST2", "PED2" },
                                  new[] { "2", "1", "RJ", "NF1", "", "987.654.321-00", "DEST1", "PED1" } } },
                { "1100", new[] { new[] { "Código", "Código Instituição Parceira", "Código Cliente", "Indicador Transação Exterior", "Indicador Informação Extemporanea", "Data Inicial", "Data Final", "Valor", "Quantidade" },
                                  new[] { "1", "IP01", "CLI01", "0", "0", "01/03/2024", "31/03/2024", "150,00", "2" } } },
                { "1110", new[] { new[] { "Código", "Código Registro 1100", "Código Captura", "Data Operação", "Valor", "Quantidade", "CNPJ Adquirente" },
                                  new[] { "10", "1", "CAP01", "05/03/2024", "150,00", "2", "11.222.333/0001-81" } } },
                { "1115", new[] { new[] { "Código", "Código Registro 1110", "NSU", "Código Autorização", "Id Transação", "Indicador Operação Splitada", "Bandeira", "Hora", "Valor", "Natureza Operação", "GEO", "Indicador Jurídica Operação", "Indicador Tipo PIX" },
                                  new[] { "100", "10", "NSU001", "AUT1", "TX1", "0", "01", "10:35:32", "100,00", "1", "", "1", "0" },
                                  new[] { "101", "10", "NSU002", "AUT2", "TX2", "0", "02", "11:00:00", "50,00", "1", "", "1", "0" } } }
            };
            using (var pacote = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(planilha)))
            {
                foreach (var folha in folhas)
                {
                    // EPPlus cells are 1-based, so array index l and c go to row l + 1 and column
                    // c + 1.
                    var celulas = pacote.Workbook.Worksheets.Add(folha.Key).Cells;
                    for (var l = 0; l < folha.Value.Length; l++)
                        for (var c = 0; c < folha.Value[l].Length; c++)
                            celulas[l + 1, c + 1].Value = folha.Value[l][c];
                }
                // Save writes the workbook to the FileInfo path given to the package, before the
                // import task opens it.
                pacote.Save();
            }
            var pasta = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dimp-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    // Entity 7 and its DIMPEscrituracao are seeded for the same period as the run.
                    servidor.Sql(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (7, 'INTERMEDIADORA DE PAGAMENTOS', '11222333000181');
INSERT INTO ""SBO_TaxOne"".""DIMPEscrituracao"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""CodigoVersao"", ""CodigoFinalidade"", ""UF"", ""CNPJ"", ""RazaoSocial"", ""TipoAmbiente"") VALUES (7, '2024-03-01', '2024-03-31', '09', 9, 'MG', '11222333000181', 'INTERMEDIADORA DE PAGAMENTOS', 1);");
                    var execucao = new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = planilha };

                    // The import reads the spreadsheet and stores each row tied to its parent. The
                    // 0109 and 0209 inserts below look up those parents by CodigoCliente and
                    // CodigoCaptura, so they need the import to run first.
                    Tarefas.Todas.Single(t => t.Nome == "DIMP: importação dos registros (planilha)").Executar(execucao);
                    // Adds a 0109 under CLI02 and a 0209 under CAP01 directly in the database,
                    // with a 0109 value above the int range, to check they are written under the
                    // right parent.
                    servidor.Sql(@"INSERT INTO ""SBO_TaxOne"".""DIMPRegistro0109"" (""DIMPRegistro0100Id"", ""CNPJProvedor"", ""Nome"", ""Quantidade"", ""Valor"") SELECT ""Id"", '55666777000188', 'WHITE LABEL', 4, 3000000000 FROM ""SBO_TaxOne"".""DIMPRegistro0100"" WHERE ""CodigoCliente"" = 'CLI02';
INSERT INTO ""SBO_TaxOne"".""DIMPRegistro0209"" (""DIMPRegistro0200Id"", ""CNPJ"", ""Nome"", ""Endereco"", ""CEP"", ""CodigoMunicipio"", ""UF"", ""Fone"", ""Email"") SELECT ""Id"", '66777888000199', 'FABRICANTE', 'RUA C 3', '30150000', '3106200', 'MG', '3133336666', 'fab@pos.com' FROM ""SBO_TaxOne"".""DIMPRegistro0200"" WHERE ""CodigoCaptura"" = 'CAP01';");
                    // The same Execucao is reused, now pointing Pasta at the output folder,
                    // because the DIMP task writes its file there.
                    execucao.Pasta = pasta;
                    var linhas = System.IO.File.ReadAllLines(Tarefas.Todas.Single(t => t.Nome == "DIMP").Executar(execucao));

                    // Children follow their parent in the file whatever their order in the sheets:
                    // CLI01's 0105 comes before CLI02's even though its sheet row is second. CNPJ,
                    // CPF and CEP lose their punctuation and dates become yyyyMMdd. The 0201 lines
                    // appear under the 0200 they point to.
                    Assert.Equal(new[] { "|0100|CLI01|11222333000181||LOJA UM|RUA A 1|30130000|3106200|MG|ANA|3133334444|ana@loja.com|20240201|0|", "|0105|22333444000155|SUBCREDENCIADORA UM|3|",
                                         "|0100|CLI02||12345678909|LOJA DOIS|RUA B 2|30140000|3106200|MG|BIA|3133335555|bia@loja.com|20240215|1|", "|0105|33444555000166|SUBCREDENCIADORA DOIS|2|", "|0109|55666777000188|WHITE LABEL|4|3000000000|",
                                         "|0200|CAP01|LOG01|1|1|MARCA1|", "|0201|CLI01|", "|0209|66777888000199|FABRICANTE|RUA C 3|30150000|3106200|MG|3133336666|fab@pos.com|",
                                         "|0200|CAP02|LOG02|2|0|MARCA2|", "|0201|CLI01|", "|0201|CLI02|",
                                         "|1100|IP01|CLI01|0|0|20240301|20240331|150,00|2|", "|1110|CAP01|20240305|150,00|2|11222333000181|", "|1115|NSU001|", "|1115|NSU002|",
                                         "|1200|IP01|CLI01|CAP01|NSU101|AUT101|TX101|20240306|20240307|1|80,00|80,00|", "|1220|RJ|NF1||98765432100|DEST1|",
                                         "|1200|IP01|CLI02|CAP02|NSU102|AUT102|TX102|20240308|20240309|2|60,00|20,00|", "|1220|SP|NF2|44555666000177||DEST2|" },
                        linhas.Where(l => new[] { "|01", "|02", "|11", "|12" }.Any(l.StartsWith)).Select(l => l.StartsWith("|1115|") ? l.Substring(0, 13) : l));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                GaldeZa.Ecf.UI.AppExtentions.Kernel = null;
                System.IO.Directory.Delete(pasta, true);
                // Deletes the spreadsheet too, since it sits outside the output folder.
                System.IO.File.Delete(planilha);
            }
        }
    }
}
