using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Ecf.UI;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>A DOT-ES, o arquivo da Portaria CAT 17/99, o retorno da FCI, o CSV do ressarcimento do ICMS-ST e o ressarcimento do ICMS pela Portaria CAT 42, pela lista de tarefas, com o banco num PostgreSQL do teste atrás do provider do HANA.</summary>
    [Collection("Connection")]
    public class DotEsCat42Tests
    {
        private static void ComBanco(string sql, Action teste)
        {
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(sql);
                    teste();
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
            }
        }

        /// <summary>
        /// DOT-ES: a declaração do período sem notas grava os quadros A e B/C/D e liga-os à declaração; o XML sai na pasta com a IE na máscara do ES,
        /// as datas e o município da declaração.
        /// </summary>
        [Fact]
        public void DotEsGravaOsQuadrosEEscreveOXml()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.DotEs." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                ComBanco(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', '081.234.56-7', 'ES', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""DeclaracaoDotES"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""Municipio"", ""Apresentacao"", ""QuadroAId"", ""QuadroBCDId"")
  VALUES (7, '2026-01-01', '2026-12-31', 50301, 1, 0, 0);", () =>
                {
                    var arquivo = Tarefas.Todas.Single(t => t.Nome == "DOT-ES").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 1, 1), Fim = new DateTime(2026, 12, 31), Pasta = pasta });

                    var declaracao = DBTaxOne.GetAll<DotES.Dominio.Configuracoes.DeclaracaoDotES>().Single();
                    Assert.NotEqual(0, declaracao.QuadroAId);
                    Assert.NotEqual(0, declaracao.QuadroBCDId);
                    var xml = System.Xml.Linq.XDocument.Load(arquivo).Root;
                    Assert.Equal("IMPORTAR_DOTS", xml.Name.LocalName);
                    var dot = xml.Element("DECLARACAO");
                    Assert.Equal("081.234.56-7", dot.Element("NUM_INSCEST").Value);
                    Assert.Equal("20260101", dot.Element("DATA_INICIO_DECLARACAO").Value);
                    Assert.Equal("20261231", dot.Element("DATA_FIM_DECLARACAO").Value);
                    Assert.Equal("50301", dot.Element("CODG_MUNICIPIO").Value);
                    Assert.Equal(0m, decimal.Parse(dot.Element("VALR_VENDA_DEVOLUCAO").Value, System.Globalization.CultureInfo.InvariantCulture));
                });
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// DOT-ES pela janela, em novembro: a venda cancelada (CANCELED 'Y', com o seu documento de cancelamento 'C'), que a sp_GetMovimento
        /// entrega com a situação 02, fica fora do quadro A; as vendas dentro do estado são só as da nota que vale.
        /// </summary>
        [Fact]
        public void DotEsDeixaAVendaCanceladaForaDoQuadroA()
        {
            ComBanco(PostgresDeTeste.VendasDeNovembroComUmaCancelada("ES", 17) + @"INSERT INTO ""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"", ""MatrizConsolidadora"") VALUES (7, 'COMERCIO TESTE', '11222333000181', '081.234.56-7', 'ES', 'SBODEMOBR', 1, 7);
INSERT INTO ""DeclaracaoDotES"" (""EntidadeId"", ""DataInicial"", ""DataFinal"", ""Municipio"", ""Apresentacao"", ""QuadroAId"", ""QuadroBCDId"") VALUES (7, '2026-11-01', '2026-11-30', 50301, 1, 0, 0);", () =>
            {
                var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.DotEs." + Guid.NewGuid().ToString("N"))).FullName;
                Tarefas.Todas.Single(t => t.Nome == "DOT-ES").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta });
                Directory.Delete(pasta, true);

                var quadro = DBTaxOne.GetByKey<DotES.Dominio.Quadros.QuadroA>(DBTaxOne.GetAll<DotES.Dominio.Configuracoes.DeclaracaoDotES>().Single().QuadroAId);
                Assert.Equal((1000m, 1000m), (quadro.VendasTransferenciasDevolucoesInternas, quadro.TotalSaidas));
            });
        }

        /// <summary>Os filtros da DOT-ES: ficam as compras, vendas e transferências; saem o ativo e o uso e consumo, os ressarcimentos e as outras operações; transporte pelos modelos.</summary>
        [Fact]
        public void DotEsSeparaAsOperacoesPeloCfopEOTransportePeloModelo()
        {
            var movimentos = new[] { "1102", "5102", "6152", "1551", "1407", "5603", "5949" }.Select(cfop => new Movimento { Cfop = cfop, Model = cfop == "5102" ? "57" : "55" }).ToList();

            Assert.Equal(new[] { "1102", "5102", "6152" }, movimentos.SomenteComCfopsDOTES().Select(m => m.Cfop));
            Assert.Equal("5102", movimentos.SomenteTransporte().Single().Cfop);
        }

        /// <summary>
        /// Ressarcimento CAT 42: a compra de MG com o ICMS-ST das linhas (que a procedure dá como destacado) e as vendas em 6404 (crédito das aquisições)
        /// e 5405 (operação própria) dão o ressarcimento pelo ICMS suportado nas entradas; o período fecha e é lido de volta; um segundo cálculo é recusado.
        /// </summary>
        [Fact]
        public void RessarcimentoCat42CalculaEGravaFechado()
        {
            ComBanco(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', 'SP', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""RessarcimentoIcmsCat42"" (""EntidadeId"", ""PeriodoId"", ""DataBuscaInicial"", ""DataInicial"", ""DataFinal"", ""RessarcimentoStStatusId"", ""FinalidadeArquivoId"")
  VALUES (7, 1, '2026-01-01', '2026-03-01', '2026-03-31', 0, 0);
INSERT INTO ""SBO_TaxOne"".""RessarcimentoICMSCat42CFOPSaidas"" (""EntityId"", ""Cfop"", ""CodLegal"") VALUES (7, '6404', 2), (7, '5405', 1);" + RessarcimentoDacTests.CompraComIcmsSt, () =>
            {
                var tarefa = Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS CAT 42 (cálculo)");
                var marco = new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = "." };

                Assert.EndsWith("(Fechado): 6 documento(s), 2 saldo(s), ressarcimento 150,30, complemento 0,00, ICMS da operação própria 24,00", tarefa.Executar(marco).Replace('.', ','));
                Assert.Equal("Já existe um Ressarcimento para esta entidade e período !", Assert.ThrowsAny<Exception>(() => tarefa.Executar(marco)).Message);
            });
        }

        /// <summary>O store da CAT 42 já carregado: Load não vai ao banco.</summary>
        private sealed class StoreCat42EmMemoria : RessarcimentoICMSCat42.IRessarcimentoCat42Store
        {
            public int EntidadeId { get; set; }
            public DateTime DataInicio { get; set; }
            public DateTime DataFinal { get; set; }
            public int RessarcimentoCat42Id { get; set; }
            public RessarcimentoICMSCat42.RessarcimentoICMSCat42FinalidadeEnum Finalidade { get; set; }
            public bool GerarParticipanteEntidade { get; set; }
            public RessarcimentoICMSCat42.VersaoLayoutCat42Enum VersaoLayoutCat42Enum { get; set; }
            public Estabelecimento Estabelecimento { get; set; }
            public List<Participante> Participantes { get; set; }
            public List<Item> Itens { get; set; }
            public List<RessarcimentoICMSCat42.RessarcimentoIcmsCat42Apuracao> DocumentosFiscais { get; set; }
            public List<RessarcimentoICMSCat42.RessarcimentoIcmsCat42RegistroSaldos> RegistroSaldos { get; set; } = new List<RessarcimentoICMSCat42.RessarcimentoIcmsCat42RegistroSaldos>();
            public void Load() { }
        }

        /// <summary>Bloco 1 da CAT 42 com uma venda em NF-e e outra em cupom (2D): os registros saem em ordem crescente, o 1100 antes do 1200.</summary>
        [Fact]
        public void Cat42Bloco1EscreveO1100AntesDo1200()
        {
            var store = new StoreCat42EmMemoria { DocumentosFiscais = new[] { "2D", "55" }.Select(modelo => new RessarcimentoICMSCat42.RessarcimentoIcmsCat42Apuracao
                { Modelo = modelo, DataMov = new DateTime(2026, 3, 10), SequencialItem = 1, IndOper = 1, Item = "A001", CFOP = "5405", Quantidade = 1m, CodLegal = 1 }).ToList() };
            var texto = new StringBuilderSped(new System.Text.StringBuilder());

            new RessarcimentoICMSCat42.Bloco1.Bloco1(store).AppendBlock(texto);

            Assert.Equal(new[] { "1100", "1200" }, texto.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Substring(0, 4)));
        }

        /// <summary>O arquivo da CAT 17/99 de um store já carregado: LoadMoviment não vai ao banco.</summary>
        private sealed class StoreCat1799EmMemoria : Cat1799.Cat1799Store, Cat1799.ICat1799Store
        {
            public new void LoadMoviment() { }
        }

        /// <summary>
        /// CAT 17/99: o 01 do estabelecimento; um 03 M por documento (o saldo inicial como a série SK), com os 03 A por CFOP e alíquota e os 03 P dos itens;
        /// o 04 e o 05 da mercadoria; o 06 conta as linhas de cada registro.
        /// </summary>
        [Fact]
        public void Cat1799EscreveOsDocumentosComAnaliticosEProdutosEOsTotais()
        {
            var store = new StoreCat1799EmMemoria
            {
                EntidadeId = 1, DataInicio = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31),
                Estabelecimento = new Estabelecimento { Codigo = 1, Cnpj = "11.222.333/0001-81", IE = "110.042.490.114", Nome = "COMERCIO TESTE", UF = "SP" },
                Items = new List<Item> { new Item { Codigo = "A001", Descricao = "Parafuso", Unidade = "UN" } },
                EquipamentosEcfs = new List<EquipamentoEcf>(), ReducoesZ = new List<ReducaoZ>(),
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, ObjType = 18, DocEntry = 5, Serial = 550, SeriesStr = "1", Model = "55", DocLanc = new DateTime(2024, 3, 5), Cnpj = "44555666000172", Estado = "SP",
                        Item = "A001", Cfop = "1403", Qtd = 10, ValorMercadoria = 100m, ValorContabil = 118m, BaseIcmsSt = 118m, ValorIcmsSt = 18m, AliqIcms = 18m },
                    new Movimento { DocEntry = 0, Serial = 0, SeriesStr = "SK", Cfop = "2", DocLanc = new DateTime(2024, 3, 31), Item = "A001", Qtd = 4 }
                }
            };
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Cat1799." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                var linhas = File.ReadAllLines(new Cat1799.Cat1799Arquivo(store).CreateFile(pasta, "11222333000181"));

                Assert.Equal("01" + "11222333000181" + "110042490114  " + "COMERCIO TESTE".PadRight(35) + "20240301" + "20240331", linhas[0]);
                Assert.Equal(new[] { "03M", "03A", "03P", "03M", "03A", "03P" }, linhas.Where(l => l.StartsWith("03")).Select(l => l.Substring(0, 3)));
                Assert.Equal("03M" + "0" + "20240305" + "44555666000172" + "SP" + "55" + "1  " + "000000550" + "0000000011800", linhas[1]);
                Assert.Equal("03A" + "1403" + "0000000011800" + "0000000000000" + "1800" + "0000000000000" + "0000000011800" + "0000000001800", linhas[2]);
                Assert.Equal("03P" + "A001".PadRight(14) + "1403" + "00000010000" + "0000000010000" + "0000000011800" + "0000000001800", linhas[3]);
                Assert.Equal("SK ", linhas[4].Substring(30, 3));
                Assert.Contains("04" + "A001".PadRight(14) + "Parafuso".PadRight(75) + "UN ", linhas);
                Assert.Contains(linhas, l => l.StartsWith("06") && l.Substring(2, 4).Trim() == "03" && l.EndsWith("6"));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// Os itens da CAT 17/99 (Cat1799Store.LoadItems): a sp_GetItens da entidade no HANA, e deles só os itens de estoque do SAP; a tarefa escreve
        /// o saldo inicial do inventário da véspera (série SK), com a base acrescida do U_Lucro da última compra.
        /// </summary>
        [Fact]
        public void Cat1799LeDoHanaSoOsItensDeEstoque()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Cat1799." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                ComBanco(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (7, 'COMERCIO TESTE', '11222333000181', 'SP', 'SBODEMOBR', 1);
INSERT INTO ""SBO_TaxOne"".""Cat1799Setting"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2026-11-01', '2026-11-30');
INSERT INTO ""SBO_TaxOne"".""InventarioFiscal"" (""Id"", ""EntidadeId"", ""DataInventario"") VALUES (1, 7, '2026-10-31');
INSERT INTO ""SBO_TaxOne"".""InventarioFiscalItem"" (""InventarioFiscalId"", ""Item"", ""Qtd"", ""Custo"") VALUES (1, 'A001', 4, 10);
INSERT INTO ""SBODEMOBR"".""OPCH"" (""DocEntry"", ""DocDate"") VALUES (1, '2026-10-10');
INSERT INTO ""SBODEMOBR"".""PCH1"" (""DocEntry"", ""LineNum"", ""ItemCode"") VALUES (1, 0, 'A001');
INSERT INTO ""SBODEMOBR"".""PCH4"" (""DocEntry"", ""LineNum"", ""RelateType"", ""U_Lucro"") VALUES (1, 0, 1, 50);
INSERT INTO ""SBODEMOBR"".""OITM"" (""ItemCode"", ""ItemName"", ""InvntItem"", ""InvntryUom"") VALUES ('A001', 'Parafuso', 'Y', 'UN'), ('S001', 'Frete', 'N', 'UN');", () =>
                {
                    var itens = new Sped.Repositories.ItemRepository().GetItensDeEstoque(7);
                    Assert.Equal(new[] { ("A001", "Parafuso") }, itens.Select(i => (i.Codigo, i.Descricao)));

                    var linhas = File.ReadAllLines(Tarefas.Todas.Single(t => t.Nome == "Portaria CAT 17/99").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 11, 1), Fim = new DateTime(2026, 11, 30), Pasta = pasta }));
                    Assert.Equal("SK ", linhas[1].Substring(30, 3));
                    Assert.Equal("03A" + "0002" + "0000000000000" + "0000000006000" + "0000" + "0000000000000" + "0000000000000" + "0000000000000", linhas[2]);
                    Assert.Equal("03P" + "A001".PadRight(14) + "0002" + "00000004000" + "0000000000000" + "0000000000000" + "0000000000000", linhas[3]);
                    Assert.Contains("04" + "A001".PadRight(14) + "Parafuso".PadRight(75) + "UN ", linhas);
                });
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// FCI, retorno: o arquivo de retorno (0000 com o hash e as datas, 5020 com o código FCI de cada mercadoria) atualiza o último arquivo da FCI da entidade;
        /// o item que o retorno não traz fica sem código.
        /// </summary>
        [Fact]
        public void FciRetornoGravaOHashEOsCodigosFciDoArquivo()
        {
            var retorno = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.FciRetorno." + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(retorno, new[]
            {
                "0000|11222333000181|COMERCIO TESTE|1.0|a1b2c3|10/04/2026 09:30:00|123|11/04/2026 10:00:00|S",
                "5020|Parafuso|73181500|A001|7891234567895|UN|10000|4000|40|b7c4f1a0-12ab-4cde-9f00-0123456789ab|S"
            });
            try
            {
                ComBanco(@"INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', 'SP', 'SBODEMOBR');", () =>
                {
                    var arquivo = new FCI.ArquivoFci { EntidadeId = 7, DataCriacao = new DateTime(2026, 3, 31) };
                    arquivo.Items.Add(new FCI.ArquivoFciItem { CodigoMercadoria = "A001" });
                    arquivo.Items.Add(new FCI.ArquivoFciItem { CodigoMercadoria = "A002" });
                    DBTaxOne.Save(arquivo);

                    var resposta = Tarefas.Todas.Single(t => t.Nome == "FCI: importação do retorno").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = retorno });

                    Assert.EndsWith("(hash a1b2c3, validado em 11/04/2026): A001 B7C4F1A0-12AB-4CDE-9F00-0123456789AB, A002 ", resposta);
                });
            }
            finally
            {
                File.Delete(retorno);
            }
        }

        /// <summary>Ressarcimento ICMS-ST (CSV): a entrada gravada no ressarcimento sai no CSV das entradas, depois do cabeçalho; o das saídas fica só com o cabeçalho.</summary>
        [Fact]
        public void RessarcimentoIcmsStExportaAsEntradasGravadasEmCsv()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.RessarcimentoCsv." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                ComBanco(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""UF"", ""CompanyDb"") VALUES (7, 'COMERCIO TESTE', '11222333000181', 'SP', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""RessarcimentoIcmsSt"" (""EntidadeId"", ""PeriodoId"", ""DataBuscaInicial"", ""DataInicial"", ""DataFinal"", ""RessarcimentoStStatusId"")
  VALUES (7, 1, '2026-01-01', '2026-03-01', '2026-03-31', 2);
INSERT INTO ""SBO_TaxOne"".""RessarcimentoIcmsStEntradas"" (""RessarcimentoStId"", ""EntidadeId"", ""DocEntry"", ""Item"", ""CFOP"", ""Quantidade"")
  SELECT ""ID"", 7, 550, 'A001', '1403', 10 FROM ""SBO_TaxOne"".""RessarcimentoIcmsSt"";", () =>
                {
                    var arquivos = Tarefas.Todas.Single(t => t.Nome == "Ressarcimento ICMS-ST (CSV)").Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 3, 1), Fim = new DateTime(2026, 3, 31), Pasta = pasta })
                        .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                    var entradas = File.ReadAllLines(arquivos[0]);
                    Assert.Equal(2, entradas.Length);
                    Assert.StartsWith("550;", entradas[1]);
                    Assert.Contains(";A001;", entradas[1]);
                    Assert.Contains(";1403;", entradas[1]);
                    Assert.Single(File.ReadAllLines(arquivos[1]));
                });
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}
