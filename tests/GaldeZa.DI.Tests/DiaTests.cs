/*
 * Two end-to-end tests of the Amazonas DIA tasks, each starting the program on its own test
 * PostgreSQL through the Hana settings and seeding rows by SQL. The first writes the notes file to
 * a temporary folder, imports it, edits the imported rows by SQL and reads back the monthly
 * declaration XML. The second seeds purchase invoices in the SAP company schema and reads the
 * template XML. Both compare element text under the SEFAZ-AM namespace. In finally, each restores
 * the shared connection parameter, clears AppExtentions.Kernel and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GaldeZa.Ecf.UI;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class DiaTests
    {
        /// <summary>
        /// The files use a default namespace, so every element lookup must be qualified with Am or
        /// it finds nothing; attributes such as numOrdemNota stay unqualified.
        /// </summary>
        private static readonly XNamespace Am = "http://www.sefaz.am.gov.br/autodesembaraco";

        // O arquivo das notas a declarar da SEFAZ-AM: uma NF-e de outra UF com dois itens.
        private const string NotasDeclarar = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<arquivoNotasDeclararAutodesembaraco xmlns=""http://www.sefaz.am.gov.br/autodesembaraco"">
  <infNotasDeclarar>
    <listaNotasFiscais>
      <notaFiscal numOrdemNota=""1"">
        <chaveNFe>35260111222333000181550010000005501000005501</chaveNFe>
        <produto><numItemNFe>1</numItemNFe><codProdutoNFe>P-10</codProdutoNFe><descProduto>PARAFUSO</descProduto><codNCM>73181500</codNCM><cst>0</cst><valorItemNFe>1000.50</valorItemNFe></produto>
        <produto><numItemNFe>2</numItemNFe><codProdutoNFe>P-20</codProdutoNFe><descProduto>PORCA</descProduto><codNCM>73181600</codNCM><cst>2</cst><valorItemNFe>200.00</valorItemNFe></produto>
      </notaFiscal>
    </listaNotasFiscais>
  </infNotasDeclarar>
</arquivoNotasDeclararAutodesembaraco>";

        /// <summary>
        /// A DIA pela janela, com o banco num PostgreSQL do teste: o arquivo das notas a declarar abre um processo com a nota e os seus
        /// dois itens; o mesmo arquivo de novo é recusado. Reconhecida a nota (como a validação a deixa), a declaração mensal sai em XML
        /// com o contador da entidade, a nota e os itens com a tributação, a base, o imposto declarado (base x multiplicador) e o país
        /// só do item de origem estrangeira (CST 1 ou 2).
        /// </summary>
        [Fact]
        public void DiaImportaAsNotasADeclararEEscreveADeclaracaoMensal()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Dia." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            var arquivo = Path.Combine(pasta, "notas-a-declarar.xml");
            File.WriteAllText(arquivo, NotasDeclarar);
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""IE"", ""UF"", ""CompanyDb"") VALUES (7, 'INDUSTRIA MANAUS', '11222333000181', '04.123.456-7', 'AM', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""Responsavel"" (""ID"", ""Nome"", ""Cargo"", ""FoneDDD"", ""Fone"", ""EMail"") VALUES (3, 'MARIA CONTADORA', 900, '92', '3232-1000', 'maria@contab.com.br');
INSERT INTO ""SBO_TaxOne"".""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") VALUES (7, 3);");
                    // Inicio is the first day of the current month (on the 15th, Today minus 14
                    // days) and Fim is tomorrow. Pasta here carries the file to import, not a
                    // folder.
                    var execucao = new Execucao { Entidade = "7", Inicio = DateTime.Today.AddDays(-DateTime.Today.Day + 1), Fim = DateTime.Today.AddDays(1), Pasta = arquivo };

                    var importacao = Tarefas.Todas.Single(t => t.Nome == "DIA (AM) - notas a declarar (importação)").Executar(execucao);

                    // The Replace calls turn en-style 1,000.50 and 200.00 into the Brazilian form,
                    // so the check passes whichever of the two cultures formats the values.
                    Assert.EndsWith($"(Open), 1 nota(s) a declarar:{Environment.NewLine}1 35260111222333000181550010000005501000005501: item 1 P-10 1.000,50, item 2 P-20 200,00", importacao.Replace("1,000.50", "1.000,50").Replace("200.00", "200,00"));
                    // Importing the same file again for the same execution must fail. ThrowsAny
                    // accepts any exception type, so only the message is checked.
                    Assert.Contains("já cadastrado para o DIA",
                        Assert.ThrowsAny<Exception>(() => Tarefas.Todas.Single(t => t.Nome == "DIA (AM) - notas a declarar (importação)").Executar(execucao)).Message);

                    // Marks the note recognised (1) and not informed by the taxpayer (0). 'A' ||
                    // Ordem gives item codes A1 and A2. Item 1 gets A001 with multiplier 12 and
                    // item 2 gets N007 with 0; both store country 1058.
                    servidor.Sql(@"
UPDATE ""SBO_TaxOne"".""NotasDeclararDia"" SET ""Reconhece"" = 1, ""DocDate"" = '2026-01-10', ""InformadaPeloContribuinte"" = 0;
UPDATE ""SBO_TaxOne"".""NotasDeclararItensDia"" SET ""ItemCode"" = 'A' || ""Ordem"", ""CodTributacao"" = 'A001', ""ValorMultiplicador"" = 12, ""CodPais"" = '1058' WHERE ""Ordem"" = 1;
UPDATE ""SBO_TaxOne"".""NotasDeclararItensDia"" SET ""ItemCode"" = 'A' || ""Ordem"", ""CodTributacao"" = 'N007', ""ValorMultiplicador"" = 0, ""CodPais"" = '1058' WHERE ""Ordem"" = 2;");
                    // The declaration task takes the output folder in Pasta, where the import took
                    // the file itself.
                    execucao.Pasta = pasta;
                    var xml = XDocument.Load(Tarefas.Todas.Single(t => t.Nome == "DIA (AM) - declaração mensal (XML)").Executar(execucao));

                    var declaracao = xml.Root.Element(Am + "infDeclaracaoMensal");
                    Assert.Equal(Am + "enviDeclaracaoAutodesembaraco", xml.Root.Name);
                    // The entity IE 04.123.456-7 goes out as digits only.
                    Assert.Equal("041234567", (string)declaracao.Element(Am + "ieContribuinteDeclarante"));
                    Assert.Equal(DateTime.Today.Year.ToString(), (string)declaracao.Element(Am + "anoApresentacao"));
                    // The phone joins DDD 92 and 3232-1000 without punctuation.
                    Assert.Equal("MARIA CONTADORA 9232321000 maria@contab.com.br", string.Join(" ", new[] { "nomeResponsavel", "foneResponsavel", "emailResponsavel" }.Select(e => (string)declaracao.Element(Am + e))));
                    Assert.Equal("1", (string)declaracao.Element(Am + "numNotasArquivo"));
                    var nota = declaracao.Element(Am + "listaNotasFiscais").Element(Am + "notaFiscal");
                    // Reconhece 1 and InformadaPeloContribuinte 0 come out as S and N, and 2 is
                    // the item count.
                    Assert.Equal("1 2026-01-10 S N 2", string.Join(" ", (string)nota.Attribute("numOrdemNota"), (string)nota.Element(Am + "dataEmissaoNFe"), (string)nota.Element(Am + "reconheceNFe"), (string)nota.Element(Am + "nfeInformadaPeloContribuinte"), (string)nota.Element(Am + "numItens")));
                    // Item 1 gives 1000.50 × 12% = 120.06, with invariant decimal points. Its
                    // codPaisOrigem is empty or absent, leaving a trailing space, even though 1058
                    // was stored, because its CST is 0. Item 2, with CST 2, keeps 1058.
                    Assert.Equal(new[] { "1 A1 A001 1000.50 12.00 120.06 ", "2 A2 N007 200.00 0.00 0.00 1058" }, nota.Elements(Am + "produto").Select(p =>
                        string.Join(" ", new[] { "numItemNfe", "codInternoProduto", "codTipoTributacao", "valorBaseCalculoItem", "valorMultiplicador", "valorImpostoDeclarado", "codPaisOrigem" }.Select(e => (string)p.Element(Am + e)))));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                // The kernel is set back to null even when an assertion fails, as the connection
                // parameter is.
                AppExtentions.Kernel = null;
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// O gabarito da DIA pela janela, no servidor HANA do substituto: a sp_GetMovimento dá as entradas do período; só os itens da compra
        /// de outra UF vão ao gabarito, em ordem, com o código de tributação do item onde ele o tem; o item comprado no Amazonas e o não comprado ficam fora.
        /// </summary>
        [Fact]
        public void DiaGabaritoDeclaraOsItensDasEntradasDeOutraUf()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.Dia." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    Assert.Null(Inicio.Conectar(new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" }));
                    servidor.Sql(@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"") VALUES ('A001', 'PARAFUSO'), ('A002', 'PORCA'), ('A003', 'ARRUELA'), ('A004', 'REBITE');
INSERT INTO ""OPCH"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '18', 'N', '2026-01-05', '2026-01-05', 'F001', 'Fornecedor SP', 550, 39, 1), (2, '18', 'N', '2026-01-06', '2026-01-06', 'F002', 'Fornecedor AM', 77, 39, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '18', 'A002', 2, 'UN', 350, 700, '2102', '000'), (1, 1, '18', 'A001', 10, 'UN', 20, 200, '2102', '000'), (2, 0, '18', 'A003', 1, 'UN', 10, 10, '1102', '000');
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '18', '11.222.333/0001-81', 'SP'), (2, '18', '44.555.666/0001-81', 'AM');
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""IE"", ""UF"", ""CompanyDb"", ""BusinessPlaceId"") VALUES (7, 'INDUSTRIA MANAUS', '04.123.456-7', 'AM', 'SBODEMOBR', 1);
INSERT INTO ""SBO_TaxOne"".""GabaritoDia"" (""EntidadeId"", ""DataInicial"", ""DataFinal"") VALUES (7, '2026-01-01', '2026-01-31');
INSERT INTO ""SBO_TaxOne"".""ItemCodigoTributacaoDia"" (""EntidadeId"", ""ItemCode"", ""CodigoTributacaoCodigo"") VALUES (7, 'A002', 'S010');");

                    // The task returns the path of the XML it wrote into pasta.
                    var xml = XDocument.Load(Tarefas.Todas.Single(t => t.Nome == "DIA (AM) - gabarito (XML)")
                        .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2026, 1, 1), Fim = new DateTime(2026, 1, 31), Pasta = pasta }));

                    var gabarito = xml.Root.Element(Am + "infGabarito");
                    Assert.Equal(Am + "enviGabaritoAutodesembaraco", xml.Root.Name);
                    // The IE appears as digits, with year 2026, month 01 and 2 products declared:
                    // only the two items from the SP supplier count.
                    Assert.Equal("01 041234567 2026 01 2", string.Join(" ", (string)gabarito.Attribute("versao"), (string)gabarito.Element(Am + "ieContribuinteDeclarante"),
                        (string)gabarito.Element(Am + "anoEnvio"), (string)gabarito.Element(Am + "mesEnvio"), (string)gabarito.Element(Am + "numProdutosDeclarados")));
                    Assert.Equal(new[] { "1 A001 PARAFUSO 1 ", "2 A002 PORCA 1 S010" }, gabarito.Element(Am + "listaProdutos").Elements(Am + "produto").Select(p =>
                        string.Join(" ", new[] { (string)p.Attribute("numOrdemProduto") }.Concat(new[] { "codInternoProduto", "descInternaProduto", "indiceCodGeralProduto", "codTipoTributacao" }.Select(e => (string)p.Element(Am + e))))));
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
