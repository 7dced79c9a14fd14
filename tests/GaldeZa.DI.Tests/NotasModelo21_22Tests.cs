using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>As notas fiscais modelo 21/22 (PDF pelo layout do Crystal Reports) e os Convênios ICMS 74/2017 e 201/2017 pela lista de tarefas da janela,
    /// com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class NotasModelo21_22Tests : IClassFixture<ProgramaConectado>
    {
        /// <summary>
        /// Shared fixture: one connected program serves every test in this class.
        /// </summary>
        private readonly ProgramaConectado _programa;

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and each
        /// one starts from the same two invoices.
        /// </summary>
        public NotasModelo21_22Tests(ProgramaConectado programa)
        {
            _programa = programa;
            // Entity 7 points at SBODEMOBR. Invoice 501 is model 22 (Model 40 maps to NfmCode
            // '22'), and 502 is model 55 (39 maps to '55'). Only 501 should show up in any result.
            // The NOT EXISTS guards let the customer rows survive reruns without duplicating.
            _programa.Sql(@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR' WHERE ""ID"" = 7; DELETE FROM ""SBODEMOBR"".""OINV""; DELETE FROM ""SBODEMOBR"".""INV1""; DELETE FROM ""SBODEMOBR"".""ONFM""; DELETE FROM ""SBO_TaxOne"".""ModeloFiscalReferencia""; DELETE FROM ""SBO_TaxOne"".""NotaModelo22Config"";
INSERT INTO ""SBO_TaxOne"".""ModeloFiscalReferencia"" (""Id"", ""ModeloFiscal"", ""Referencia"") VALUES (1, '22', '40'), (2, '55', '39');
INSERT INTO ""SBODEMOBR"".""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""Phone1"", ""E_Mail"", ""State1"") SELECT 'C21', 'TELEFONIA RECIFE', 'C', '8133334444', 'fatura@telefonia.com.br', 'PE' WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""OCRD"" WHERE ""CardCode"" = 'C21');
INSERT INTO ""SBODEMOBR"".""CRD7"" (""CardCode"", ""Address"", ""TaxId0"", ""TaxId1"") SELECT 'C21', '', '44555666000199', 'ISENTO' WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""CRD7"" WHERE ""CardCode"" = 'C21');
INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""ObjType"", ""DocStatus"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""DocTotal"", ""Serial"", ""SeriesStr"", ""Model"", ""BPLId"", ""U_TX_NDfe"") VALUES
    (501, '13', 'O', 'N', '2024-01-10', '2024-01-10', 'C21', 'TELEFONIA RECIFE', 320, 77, 'U', 40, 0, '000077'),
    (502, '13', 'O', 'N', '2024-01-11', '2024-01-11', 'C21', 'TELEFONIA RECIFE', 990, 78, '1', 39, 0, '');
INSERT INTO ""SBODEMOBR"".""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (40, '22'), (39, '55');
INSERT INTO ""SBODEMOBR"".""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"") VALUES
    (501, 0, '13', 'PLANO', 1, 320, 320, '5307'), (502, 0, '13', 'A001', 1, 990, 990, '5102');");
        }

        /// <summary>
        /// Single throws if the task name matches no task or more than one. The period is January
        /// 2024, which covers both invoice dates.
        /// </summary>
        private static string Executar(string tarefa, string pasta) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = pasta });

        /// <summary>Só a nota modelo 22 do mês vai para a pasta em PDF, pelo layout do Crystal Reports das configurações da entidade, com o DocEntry da nota no
        /// parâmetro do relatório; com o layout customizado marcado e nenhum carregado, o serviço recusa.</summary>
        [Fact]
        public void NotaModelo22VaiEmPdfPeloLayoutDoCrystal()
        {
            // Custom layout is flagged but no layout is loaded yet, so the first run must refuse.
            _programa.Sql(@"INSERT INTO ""SBO_TaxOne"".""NotaModelo22Config"" (""Id"", ""EntidadeId"", ""LayoutCustomizado"") VALUES (1, 7, 1);");
            // A fresh folder per run keeps leftovers from other runs out of the Assert.Empty
            // check.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Assert.StartsWith("Layout customizado não encontrado.", Assert.ThrowsAny<Exception>(() => Executar("Notas fiscais modelo 21/22 - PDF", pasta)).Message);
                // The refusal must not leave a partial PDF behind.
                Assert.Empty(Directory.GetFiles(pasta));
                // The layout is stored as bytes. It carries both report parameters whose values
                // are checked below.
                _programa.Sql(@"UPDATE ""SBO_TaxOne"".""NotaModelo22Config"" SET ""LayoutCrystalReports"" = convert_to('NF22 {?DocKey@} {?DBName}', 'UTF8');");
                var pdf = Executar("Notas fiscais modelo 21/22 - PDF", pasta);

                // The file name comes from Serial 77 and SeriesStr 'U'.
                Assert.Equal(Path.Combine(pasta, "Nota_Nr77_U.pdf"), pdf);
                // Read as single-byte text so the PDF body can be searched as a string.
                var texto = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(1252));
                Assert.StartsWith("%PDF-1.4", texto);
                Assert.Contains("(DocKey@ = 501)", texto);
                Assert.Contains("(DBName = SBODEMOBR)", texto);
            }
            finally
            {
                // Recursive delete, and it runs even when an assertion fails.
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>Convênio ICMS 74/2017: do período do convênio, só a nota modelo 22 de saída vem, com o CNPJ do destinatário e o total do documento.</summary>
        [Fact]
        public void Convenio742017ListaANotaModelo22DoPeriodo()
        {
            // The period is January and limited to model '22', so only invoice 501 qualifies.
            _programa.Sql(@"DELETE FROM ""SBO_TaxOne"".""Convenio742017Periodo"";
INSERT INTO ""SBO_TaxOne"".""Convenio742017Periodo"" (""Id"", ""EntidadeId"", ""DataInicioPeriodo"", ""DataFinalPeriodo"", ""Modelo"") VALUES (1, 7, '2024-01-01', '2024-01-31', '22');");

            // The output carries totals with a ",000000" suffix; stripping it lets 320 compare as
            // "320".
            Assert.Equal("22 U 77 44555666000199 TELEFONIA RECIFE: 320", Executar("Convênio ICMS 74/2017 - notas do período", Path.GetTempPath()).Replace(",000000", ""));
        }

        /// <summary>A geração automática faz o PDF da nota modelo 22 deste mês ainda sem PDF, na pasta das configurações da entidade.</summary>
        [Fact]
        public void GeracaoAutomaticaFazOPdfDaNotaDoMes()
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // In this interpolated string the braces are doubled so the stored layout reads NF22
            // {?DocKey@}. TaxDate is moved to today because automatic generation takes the current
            // month. The CUFD row registers the OINV user field TX_PDV_NF_21_22_Gerado.
            _programa.Sql($@"DELETE FROM ""SBODEMOBR"".""CUFD"";
INSERT INTO ""SBODEMOBR"".""CUFD"" (""TableID"", ""FieldID"", ""AliasID"") VALUES ('OINV', 1, 'TX_PDV_NF_21_22_Gerado');
UPDATE ""SBODEMOBR"".""OINV"" SET ""TaxDate"" = CURRENT_DATE WHERE ""DocEntry"" = 501;
INSERT INTO ""SBO_TaxOne"".""NotaModelo22Config"" (""Id"", ""EntidadeId"", ""LayoutCustomizado"", ""LayoutCrystalReports"", ""CaminhoDoDiretorio"") VALUES (1, 7, 1, convert_to('NF22 {{?DocKey@}}', 'UTF8'), '{pasta}');");
            try
            {
                var saida = Executar("Notas fiscais modelo 21/22 - geração automática dos PDFs", pasta);

                Assert.Contains("Notas para gerar o PDF [1] - Entidade [7]-[INDUSTRIA PERNAMBUCANA].", saida);
                // The output ends with the path of the generated file, inside the configured
                // CaminhoDoDiretorio.
                Assert.EndsWith(Path.Combine(pasta, "Nota_Nr77_U.pdf"), saida);
                Assert.Contains("(DocKey@ = 501)", File.ReadAllText(Path.Combine(pasta, "Nota_Nr77_U.pdf"), System.Text.Encoding.GetEncoding(1252)));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>Convênio ICMS 201/2017: da nota modelo 22 do período vem cada item, numerado, com o seu valor e o total da fatura.</summary>
        [Fact]
        public void Convenio2012017ListaOsItensDaNotaModelo22DoPeriodo()
        {
            // The OITM row supplies the item name for PLANO.
            _programa.Sql(@"DELETE FROM ""SBO_TaxOne"".""Convenio2012017Pariodo""; DELETE FROM ""SBODEMOBR"".""OITM"";
INSERT INTO ""SBO_TaxOne"".""Convenio2012017Pariodo"" (""Id"", ""EntidadeId"", ""DataInicioPeriodo"", ""DataFinalPeriodo"", ""Modelo"") VALUES (1, 7, '2024-01-01', '2024-01-31', '22');
INSERT INTO ""SBODEMOBR"".""OITM"" (""ItemCode"", ""ItemName"") VALUES ('PLANO', 'Plano de telefonia');");

            // Each item is numbered from 1 and shows its value followed by the invoice total: 320
            // of 320.
            Assert.Equal("22 U 77 item 1 PLANO: 320 de 320", Executar("Convênio ICMS 201/2017 - notas do período", Path.GetTempPath()).Replace(",000000", ""));
        }
    }
}
