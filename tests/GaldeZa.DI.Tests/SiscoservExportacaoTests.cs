using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>Os lotes do SISCOSERV, a exportação indireta e a exportação da análise fiscal pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class SiscoservExportacaoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        public SiscoservExportacaoTests(ProgramaConectado programa)
        {
            // The fixture and its database are shared by the whole class. The constructor runs
            // before every test, so the UPDATE must be safe to repeat.
            _programa = programa;
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR' WHERE ""ID"" = 7;");
        }

        /// <summary>
        /// Fim is the last day of the month: for mes = 2 it is 2024-03-01 minus one day, which is
        /// 2024-02-29.
        /// </summary>
        private static string Executar(string tarefa, string pasta, int mes = 1) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, mes, 1), Fim = new DateTime(2024, mes, 1).AddMonths(1).AddDays(-1), Pasta = pasta });

        private static string PastaNova()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        /// <summary>O XML de cada entrada de um ZIP do lote, pelo nome.</summary>
        private static XElement[] XmlsDoZip(string zip)
        {
            // Entries are ordered by file name so that index 0 is the same entry on every run.
            using (var arquivo = Ionic.Zip.ZipFile.Read(zip))
                return arquivo.Entries.OrderBy(e => e.FileName).Select(e =>
                {
                    using (var conteudo = new MemoryStream())
                    {
                        e.Extract(conteudo);
                        // Extract leaves the stream at its end, so it is rewound before
                        // XElement.Load reads it.
                        conteudo.Position = 0;
                        return XElement.Load(conteudo);
                    }
                }).ToArray();
        }

        /// <summary>O serviço (NBS), o país do BACEN e a moeda do SISCOSERV; um pedido de serviço (tabela prefixo) da filial 1 com o parceiro no exterior, faturado por uma
        /// nota modelo 46 (99) e antes por outra, cancelada, de 400.</summary>
        private void PedidoDeServicoAoExterior(string pedido, string nota, string objPedido, string objNota, int numero)
        {
            // The reference rows use WHERE NOT EXISTS because both SISCOSERV tests call this
            // method on the same database. search_path points the unqualified document tables at
            // the company schema. The invoice DocNum is numero + 100 and the Serial is numero +
            // 2900. For 105 that gives 205 and 3005, and the cancelled invoice gets 195 and 2995.
            _programa.Sql($@"INSERT INTO ""SBO_TaxOne"".""BacenCountry"" (""Id"", ""Name"", ""BacenCode"", ""SisComexCode"") SELECT 'US', 'Estados Unidos', '2496', '249' WHERE NOT EXISTS (SELECT 1 FROM ""SBO_TaxOne"".""BacenCountry"" WHERE ""Id"" = 'US');
INSERT INTO ""SBO_TaxOne"".""CodigoServicoNumero"" (""EntidadeId"", ""ItemCode"", ""CodigoNBS"") SELECT 7, 'S001', 115011000 WHERE NOT EXISTS (SELECT 1 FROM ""SBO_TaxOne"".""CodigoServicoNumero"" WHERE ""ItemCode"" = 'S001');
INSERT INTO ""SBO_TaxOne"".""ConfigMoedaSiscoserv"" (""CodigoMoeda"", ""NomeMoeda"", ""CurrCode"") SELECT 220, 'Dolar', 'USD' WHERE NOT EXISTS (SELECT 1 FROM ""SBO_TaxOne"".""ConfigMoedaSiscoserv"" WHERE ""CurrCode"" = 'USD');
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""O{pedido}"" (""DocEntry"", ""DocNum"", ""ObjType"", ""DocDate"", ""CardCode"", ""CardName"", ""DocCur"", ""DocRate"", ""DocTotal"", ""Comments"", ""BPLId"") VALUES (5, {numero}, '{objPedido}', '2024-01-10', 'X900', 'Acme Inc', 'USD', 0, 1000, 'Consultoria', 1);
INSERT INTO ""{pedido}1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""LineTotal"", ""BaseType"", ""DocDate"") VALUES (5, 0, '{objPedido}', 'S001', 1000, -1, '2024-01-10');
INSERT INTO ""{pedido}12"" (""DocEntry"", ""ObjType"", ""CountryS"", ""CountryB"", ""CityB"", ""AddrTypeB"", ""StreetB"", ""StreetNoB"", ""BlockB"", ""BuildingB"", ""TaxId5"") VALUES (5, '{objPedido}', 'US', 'US', 'Miami', 'Av', 'Ocean Drive', '10', 'South', 'A', '98-7654321');
INSERT INTO ""O{nota}"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""CardCode"", ""Serial"", ""Model"", ""DocRate"", ""DocTotal"") VALUES (9, {numero + 100}, '{objNota}', 'N', '2024-01-20', 'X900', {numero + 2900}, 46, 0, 1000),
    (8, {numero + 90}, '{objNota}', 'Y', '2024-01-15', 'X900', {numero + 2890}, 46, 0, 400);
INSERT INTO ""{nota}1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""LineTotal"", ""BaseEntry"", ""BaseLine"", ""BaseType"", ""TargetType"", ""DocDate"") VALUES (9, 0, '{objNota}', 'S001', 1000, 5, 0, {objPedido}, -1, '2024-01-20'),
    (8, 0, '{objNota}', 'S001', 400, 5, 0, {objPedido}, -1, '2024-01-15');");
        }

        /// <summary>O pedido de venda de serviço ao exterior vai ao lote de venda: o RVS com o adquirente, o NIF, o país do SISCOMEX, o NBS e a moeda, e a fatura (RF) com a nota que o faturou;
        /// a nota cancelada não vai como fatura.</summary>
        [Fact]
        public void LoteDeVendaGravaORvsDoPedidoEAFaturaDaNota()
        {
            PedidoDeServicoAoExterior("RDR", "INV", "17", "13", 105);
            var pasta = PastaNova();

            // Each output line starts with the zip path followed by ".zip: ". Adding 4 to the
            // index keeps ".zip" in the path.
            var zips = Executar("SISCOSERV - lote de venda (RVS e faturas)", pasta).Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(l => l.Substring(0, l.IndexOf(".zip: ") + 4)).ToArray();

            // The file names are compared only up to "INC", which keeps the rest of the name out
            // of the test.
            Assert.Equal(new[] { "RVSINC", "RFINC" }, zips.Select(z => Path.GetFileName(z).Substring(0, Path.GetFileName(z).IndexOf("INC") + 3)));
            var rvs = XmlsDoZip(zips[0]).Single();
            Assert.Equal(new[] { "IncluirRVS", "105", "Acme Inc", "249", "98-7654321", "220" }, new[] { rvs.Name.LocalName, (string)rvs.Element("NumeroRVSEmpresa"), (string)rvs.Element("NomeAdquirente"), (string)rvs.Element("CodigoPaisAdquirente"), (string)rvs.Element("IdentificadorFiscal").Element("Nif"), (string)rvs.Element("CodigoMoeda") });
            var operacao = rvs.Element("Operacao");
            // The operation number 5 is the order's DocEntry. DataInicio and DataConclusao are the
            // bounds of the run period, not the order date 2024-01-10.
            Assert.Equal(new[] { "5", "115011000", "2024-01-01", "2024-01-31", "1000.00" }, new[] { "NumeroOperacaoEmpresa", "CodigoNbs", "DataInicio", "DataConclusao", "Valor" }.Select(n => (string)operacao.Element(n)));
            var fatura = XmlsDoZip(zips[1]).Single();
            // 205 and 3005 come from the valid invoice (numero 105 + 100 and + 2900), and the date
            // is its 2024-01-20. The cancelled invoice from 2024-01-15 does not appear. "0.##"
            // turns 1000.00 into "1000" so the value can be compared as text.
            Assert.Equal(new[] { "InclusaoFatura", "105", "205", "3005", "2024-01-20", "1000" }, new[] { fatura.Name.LocalName, (string)fatura.Element("NumeroRVSEmpresa"), (string)fatura.Element("IdFaturaEmpresa"), (string)fatura.Element("NumeroFatura"), (string)fatura.Element("DataFatura"), ((decimal)fatura.Element("ItemFatura").Element("ValorFaturado")).ToString("0.##") });
            // O item da fatura aponta a operação do RVS (o pedido, DocEntry 5), não a nota (DocNum 205).
            Assert.Equal((string)operacao.Element("NumeroOperacaoEmpresa"), (string)fatura.Element("ItemFatura").Element("NumeroOperacaoEmpresa"));
        }

        /// <summary>O pedido de compra de serviço do exterior vai ao lote de aquisição: o RAS com o vendedor e o NIF também como informação complementar, e o pagamento (RP)
        /// da nota de entrada que o faturou, pago com recursos mantidos no exterior; a nota de entrada cancelada não vai como pagamento.</summary>
        [Fact]
        public void LoteDeAquisicaoGravaORasDoPedidoEOPagamentoDaNota()
        {
            PedidoDeServicoAoExterior("POR", "PCH", "22", "18", 107);
            var pasta = PastaNova();

            var zips = Executar("SISCOSERV - lote de aquisição (RAS e pagamentos)", pasta).Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(l => l.Substring(0, l.IndexOf(".zip: ") + 4)).ToArray();

            var ras = XmlsDoZip(zips[0]).Single();
            // The NIF is expected twice, under IdentificadorFiscal and in InfoComplementar.
            Assert.Equal(new[] { "IncluirRAS", "107", "Acme Inc", "249", "98-7654321", "98-7654321", "115011000" }, new[] { ras.Name.LocalName, (string)ras.Element("NumeroRASEmpresa"), (string)ras.Element("NomeVendedor"), (string)ras.Element("CodigoPaisVendedor"), (string)ras.Element("IdentificadorFiscal").Element("Nif"), (string)ras.Element("InfoComplementar"), (string)ras.Element("Operacao").Element("CodigoNbs") });
            var pagamento = XmlsDoZip(zips[1]).Single();
            // 207 and 3007 are numero 107 + 100 and + 2900. The full 1000 shows up both as paid
            // and as paid with resources kept abroad.
            Assert.Equal(new[] { "InclusaoPagamento", "107", "207", "3007", "1000", "1000" }, new[] { pagamento.Name.LocalName, (string)pagamento.Element("NumeroRASEmpresa"), (string)pagamento.Element("IdPagamentoEmpresa"), (string)pagamento.Element("NumeroPagamento"), ((decimal)pagamento.Element("ItemPagamento").Element("ValorPago")).ToString("0.##"), ((decimal)pagamento.Element("ItemPagamento").Element("ValorPagoRecMantidoExt")).ToString("0.##") });
            // O item do pagamento aponta a operação do RAS (o pedido, DocEntry 5), não a nota (DocNum 207).
            Assert.Equal(new[] { "5", "5" }, new[] { (string)ras.Element("Operacao").Element("NumeroOperacaoEmpresa"), (string)pagamento.Element("ItemPagamento").Element("NumeroOperacaoEmpresa") });
        }

        /// <summary>As duas notas de entrada com fim de exportação (utilização 9, prazo de 180 dias) entram no controle; o item da declaração de exportação, de 10 unidades,
        /// recebe a chave da primeira nota pelo seu saldo (6) e a da segunda pelo que falta (4), e o segundo item, de 3, o que sobra da segunda; a nota cancelada fica de fora.</summary>
        [Fact]
        public void ExportacaoIndiretaDistribuiAQuantidadeDoItemPelasChavesDasNotasDeEntrada()
        {
            // The dates are relative to CURRENT_DATE so that the invoices stay inside the 180-day
            // window whenever the test runs. Worked case: item 51 (10) takes 6 from 4501 and 4
            // from 4502, and item 53 (3) takes 3 of the 4 units 4502 has left. The cancelled 4503,
            // with 50 units, is not used.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""UtilizacoesDaExportacaoIndireta"" (""Codigo"", ""Descricao"") VALUES (9, 'Fim especifico de exportacao');
INSERT INTO ""SBO_TaxOne"".""ControleDeExportacaoIndireta"" (""Codigo"", ""Descricao"", ""QtdDias"") VALUES (1, 'Prazo de 180 dias', 180);
INSERT INTO ""SBO_TaxOne"".""DeclaracaoExportacao"" (""Id"", ""EntidadeId"", ""NumeroDeclaracao"", ""DataDeclaracao"") VALUES (41, 7, '2400000001', '2024-01-15');
INSERT INTO ""SBO_TaxOne"".""DeclaracaoExportacaoItens"" (""Id"", ""DeclaracaoExportacaoId"", ""ItemCode"", ""qExport"") VALUES (51, 41, 'A001', 10), (53, 41, 'A001', 3);
INSERT INTO ""SBODEMOBR"".""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""DocDate"", ""Serial"", ""CANCELED"", ""U_ChaveAcesso"", ""U_TX_TpPrazoExp"")
VALUES (31, 131, '18', CURRENT_DATE - 20, 4501, 'N', '35240111222333000181550010000045011000045011', 1), (32, 132, '18', CURRENT_DATE - 10, 4502, 'N', '35240111222333000181550010000045021000045021', 1),
       (33, 133, '18', CURRENT_DATE - 5, 4503, 'Y', '35240111222333000181550010000045031000045031', 1);
INSERT INTO ""SBODEMOBR"".""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""NumPerMsr"", ""Usage"") VALUES (31, 0, '18', 'A001', 6, 1, 9), (32, 0, '18', 'A001', 8, 1, 9), (33, 0, '18', 'A001', 50, 1, 9);");

            // This task returns text lines, not a file path, so the temporary folder is passed
            // only as a destination.
            Assert.Equal(new[]
            {
                "Declaração 2400000001, item A001: chave 35240111222333000181550010000045011000045011 (nota 4501), quantidade 6.00",
                "Declaração 2400000001, item A001: chave 35240111222333000181550010000045021000045021 (nota 4502), quantidade 4.00",
                "Declaração 2400000001, item A001: chave 35240111222333000181550010000045021000045021 (nota 4502), quantidade 3.00"
            }, Executar("Exportação indireta - chaves das notas de entrada", Path.GetTempPath()).Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        /// <summary>A venda da filial da entidade, que a procedure de movimentos gera item a item, vai para a planilha da análise fiscal com o CFOP, o ICMS da linha e a
        /// razão social da entidade, o DocNum e o número da nota.</summary>
        [Fact]
        public void AnaliseFiscalExportaOsMovimentosDaEntidadeParaAPlanilha()
        {
            // BusinessPlaceId 1 matches the invoice's BPLId 1, which puts the sale in entity 7's
            // branch. The INV4 line gives a base of 1000, a rate of 18 and tax of 180.
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"") VALUES ('A001', 'Parafuso');
INSERT INTO ""OINV"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES (71, 171, '13', 'N', '2024-01-10', '2024-01-10', 'C001', 'Cliente Alfa', 7001, 39, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (71, 0, '13', 'A001', 2, 'UN', 500, 1000, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (71, 0, '13', 10, 1000, 18, 180);");
            var pasta = PastaNova();

            var planilha = Executar("Análise fiscal - exportação dos movimentos (Excel/CSV)", pasta);

            using (var excel = new OfficeOpenXml.ExcelPackage(new FileInfo(planilha)))
            {
                // Every cell of every sheet is read as invariant-culture text, so "1000" and "180"
                // compare the same under any regional setting.
                var linhas = excel.Workbook.Worksheets.SelectMany(f => Enumerable.Range(1, f.Dimension.End.Row).Select(l => Enumerable.Range(1, f.Dimension.End.Column).Select(c => Convert.ToString(f.Cells[l, c].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList())).ToList();
                var venda = Assert.Single(linhas, l => l.Contains("A001"));
                // Subset checks only that each value is present in the row, whatever its column.
                Assert.Subset(new System.Collections.Generic.HashSet<string>(venda), new System.Collections.Generic.HashSet<string> { "5102", "1000", "180", "18", "INDUSTRIA PERNAMBUCANA", "Parafuso", "171", "7001" });
            }
        }

        /// <summary>Quando as chaves das notas de entrada (5 unidades) não cobrem o item da declaração (20) e o estoque físico do item também não, a distribuição é recusada
        /// com as quantidades, e nenhuma chave é gravada.</summary>
        [Fact]
        public void ExportacaoIndiretaRecusaItemQueAsChavesEOEstoqueNaoCobrem()
        {
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""UtilizacoesDaExportacaoIndireta"" (""Codigo"", ""Descricao"") VALUES (8, 'Remessa para exportacao');
INSERT INTO ""SBO_TaxOne"".""ControleDeExportacaoIndireta"" (""Codigo"", ""Descricao"", ""QtdDias"") VALUES (2, 'Prazo de 90 dias', 90);
INSERT INTO ""SBO_TaxOne"".""DeclaracaoExportacao"" (""Id"", ""EntidadeId"", ""NumeroDeclaracao"", ""DataDeclaracao"") VALUES (42, 7, '2400000002', '2024-02-15');
INSERT INTO ""SBO_TaxOne"".""DeclaracaoExportacaoItens"" (""Id"", ""DeclaracaoExportacaoId"", ""ItemCode"", ""qExport"") VALUES (52, 42, 'B001', 20);
INSERT INTO ""SBODEMOBR"".""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""DocDate"", ""Serial"", ""CANCELED"", ""U_ChaveAcesso"", ""U_TX_TpPrazoExp"")
VALUES (34, 134, '18', CURRENT_DATE - 3, 4504, 'N', '35240111222333000181550010000045041000045041', 2);
INSERT INTO ""SBODEMOBR"".""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""NumPerMsr"", ""Usage"") VALUES (34, 0, '18', 'B001', 5, 1, 8);");

            // mes = 2 makes the run period February 2024, which covers the declaration date
            // 2024-02-15.
            var erro = Assert.ThrowsAny<Exception>(() => Executar("Exportação indireta - chaves das notas de entrada", Path.GetTempPath(), 2));

            // [.,] accepts either decimal separator. The message shows 20 required against 0 in
            // stock and 5 from the keys.
            Assert.Matches(@"^Quantidade requerida para exportação \[20[.,]000000\] maior que estoque físico \[0[.,]000000\] e chaves alocadas \[5[.,]000000\]\. Item: \[B001\]$", erro.Message);
            // When the distribution is refused, no partial keys are left for item 52.
            Assert.Empty(DBTaxOne.GetAll<DeclaracaoExportacoes.DeclaracaoExportacaoItensChave>(new System.Collections.Generic.KeyValuePair<string, object>(DeclaracaoExportacoes.DeclaracaoExportacaoItensChave.FieldsName.ItemId, 52)));
        }

        /// <summary>A configuração da exportação da análise fiscal que cobre fevereiro e tem a entidade pede o CSV só das saídas: a venda vai para o CSV, com o cabeçalho,
        /// com a operação, o número (DocNum), a série, o número da nota e as datas do documento, e a compra do mesmo mês fica de fora.</summary>
        [Fact]
        public void AnaliseFiscalPelaConfiguracaoDoPeriodoExportaSoAsSaidasEmCsv()
        {
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""ExportacaoAnaliseFiscalConfiguracao"" (""ID"", ""DataInicial"", ""DataFinal"", ""TipoExportacao"", ""IndicadorOperacao"", ""TipoArquivo"") VALUES (61, '2024-02-01', '2024-02-29', 1, 1, 2);
INSERT INTO ""SBO_TaxOne"".""ExportacaoAnaliseFiscalEntidade"" (""ExportacaoAnaliseFiscalConfiguracaoId"", ""EntidadeId"") VALUES (61, 7);
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"") VALUES ('C001', 'Arruela');
INSERT INTO ""OINV"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""DocDueDate"", ""CardCode"", ""CardName"", ""Serial"", ""SeriesStr"", ""Model"", ""BPLId"") VALUES (72, 172, '13', 'N', '2024-02-10', '2024-02-10', '2024-03-11', 'C001', 'Cliente Alfa', 7002, '2', 39, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (72, 0, '13', 'C001', 4, 'UN', 25, 100, '5102', '000');
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES (73, 173, '18', 'N', '2024-02-12', '2024-02-12', 'F001', 'Fornecedor Beta', 8002, 39, 1);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES (73, 0, '18', 'C001', 9, 'UN', 10, 90, '1102', '000');");
            var pasta = PastaNova();

            var csv = File.ReadAllLines(Executar("Análise fiscal - exportação dos movimentos (Excel/CSV)", pasta, 2));

            // Skip(1) drops the header. Single fails if the purchase from the same month is also
            // exported.
            var venda = Assert.Single(csv.Skip(1));
            // The header may end with a ';', which is trimmed before counting, and every row must
            // have as many fields as the header.
            Assert.Equal(csv[0].TrimEnd(';').Split(';').Length, venda.Split(';').Length);
            // The dates are in dd/MM/yyyy: 10/02/2024 is the document date and 11/03/2024 is the
            // due date.
            Assert.Subset(new System.Collections.Generic.HashSet<string>(venda.Split(';')), new System.Collections.Generic.HashSet<string> { "Saida", "72", "172", "2", "7002", "C001", "Arruela", "5102", "10/02/2024", "11/03/2024" });
        }
    }
}
