/*
 * Runs the EFD Contribuições tasks end to end against the database reached through
 * Connection.Instance. Each test seeds rows with raw SQL through the shared ProgramaConectado
 * fixture, picks the task by its display name in Tarefas.Todas and runs it for one calendar month
 * of entity 7. It then checks both the returned summary text and the rows the task wrote, read
 * back with scalar queries. Escrituracao creates the month's PisCofinsSetting and returns its Id,
 * which both the seeded rows and the read-back queries filter on; Importar wraps Executar with a
 * spreadsheet built from header and data rows. Escrituracao is called with a different month in
 * every test, so rows left by other tests do not match a test's filters.
 */
using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// As tarefas da apuração, dos créditos, das retenções, da contabilização e das importações da EFD Contribuições pela lista da
    /// janela, com o banco num PostgreSQL atrás do provider do HANA: cada uma grava a sua escrituração (um mês de 2025) e confere o
    /// que o serviço gravou, lido de volta.
    /// </summary>
    [Collection("Connection")]
    public class EfdContribuicoesBancoTests : IClassFixture<ProgramaConectado>
    {
        /// <summary>
        /// Shared by every test of the class through IClassFixture; its Sql method runs the raw
        /// seed statements whose rows the tasks then read.
        /// </summary>
        private readonly ProgramaConectado _programa;

        /// <summary>
        /// xUnit builds a new instance for every test, so this seed runs before each one. The
        /// UPDATE points entity 7 at the SBODEMOBR company and the test user. Each INSERT is
        /// guarded by WHERE NOT EXISTS on its whole table, so repeated runs still leave a single
        /// user, responsible person and link row.
        /// </summary>
        public EfdContribuicoesBancoTests(ProgramaConectado programa)
        {
            _programa = programa;
            _programa.Sql($@"UPDATE ""SBO_TaxOne"".""Entidade"" SET ""MatrizConsolidadora"" = 7, ""CompanyDb"" = 'SBODEMOBR', ""UserName"" = '{PostgresDeTeste.Usuario}' WHERE ""ID"" = 7;
INSERT INTO ""SBODEMOBR"".""OUSR"" SELECT 1, '{PostgresDeTeste.Usuario}', 'GALDEZA', 'Y', 1 WHERE NOT EXISTS (SELECT 1 FROM ""SBODEMOBR"".""OUSR"");
INSERT INTO ""SBO_TaxOne"".""Responsavel"" (""ID"", ""Nome"", ""CPF"", ""CRC"", ""UF"", ""Cargo"") SELECT 1, 'JOAO CONTADOR', '12345678909', 'SP123456', 'SP', 900 WHERE NOT EXISTS (SELECT 1 FROM ""SBO_TaxOne"".""Responsavel"");
INSERT INTO ""SBO_TaxOne"".""EntidadeResponsavel"" (""Entidade"", ""Responsavel"") SELECT 7, 1 WHERE NOT EXISTS (SELECT 1 FROM ""SBO_TaxOne"".""EntidadeResponsavel"");");
        }

        /// <summary>A escrituração da entidade 7 no mês dado a contar de janeiro de 2025, com as colunas e os valores dados; devolve o seu Id.</summary>
        private int Escrituracao(int mes, string colunas = "", string valores = "")
        {
            // Month 1 is January 2025 and larger values roll into later years, e.g. 16 gives April
            // 2026. The setting spans from the first day of that month to the last, through
            // AddMonths(1).AddDays(-1).
            var inicio = new DateTime(2025, 1, 1).AddMonths(mes - 1);
            // colunas and valores are spliced in raw after the fixed columns, so each must start
            // with a comma and list the same number of items, e.g. the column
            // StatusApuracaoPisCofins paired with the value 1.
            _programa.Sql($@"INSERT INTO ""SBO_TaxOne"".""PisCofinsSetting"" (""EntidadeId"", ""DataInicial"", ""DataFinal""{colunas}) VALUES (7, '{inicio:yyyy-MM-dd}', '{inicio.AddMonths(1).AddDays(-1):yyyy-MM-dd}'{valores});");
            // The Id is found by entity and start date, so the lookup relies on there being one
            // setting per month; each test passes its own month.
            return Escalar<int>($@"SELECT ""Id"" FROM ""SBO_TaxOne"".""PisCofinsSetting"" WHERE ""EntidadeId"" = 7 AND ""DataInicial"" = '{inicio:yyyy-MM-dd}'");
        }

        /// <summary>
        /// Reads a single value back; the tests use it both for Ids and for comparing text that the
        /// SQL concatenates from several columns.
        /// </summary>
        private static T Escalar<T>(string sql) => Connection.Instance.SqlExecuteScalar<T>(sql);

        /// <summary>
        /// Single throws if the display name is missing or repeated. The run covers the whole month
        /// with the same arithmetic as Escrituracao, so the period matches the setting created for
        /// that month. Pasta is the output folder for the file task, and Importar passes the
        /// spreadsheet path through it; it defaults to the current folder.
        /// </summary>
        private static string Executar(string tarefa, int mes, string pasta = ".")
        {
            var inicio = new DateTime(2025, 1, 1).AddMonths(mes - 1);
            return Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = inicio, Fim = inicio.AddMonths(1).AddDays(-1), Pasta = pasta });
        }

        private static string Importar(string tarefa, int mes, string folha, params object[][] linhas)
        {
            // Planilha, from the apuração tests, writes the rows under the sheet name folha and
            // returns the file path that is handed to the task as Pasta; every call here passes
            // the header row first.
            var arquivo = EfdContribuicoesApuracaoTests.Planilha(folha, linhas);
            try
            {
                return Executar(tarefa, mes, arquivo);
            }
            finally
            {
                // Deleting in finally removes the spreadsheet even when the task throws.
                File.Delete(arquivo);
            }
        }

        /// <summary>
        /// January gets two 1300 rows (balance 100 and balance 0), a use of 20 against the row with
        /// balance 100, and one 1700 row of 460. The control then runs for February.
        /// </summary>
        [Fact]
        public void O_controle_de_retencoes_traz_o_saldo_do_1300_e_do_1700_da_escrituracao_anterior_com_as_retencoes_usadas()
        {
            var anterior = Escrituracao(1);
            // February's setting carries January's Id in PisCofinsSettingIdCredito, the only link
            // between the two months seeded here.
            Escrituracao(2, @", ""PisCofinsSettingIdCredito""", $", {anterior}");
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""PisCofins1300"" (""EntidadeId"", ""IndicadorRetencaoFonte"", ""Periodo"", ""ValorTotalRetencao"", ""ValorRetencaoDeduzida"", ""SaldoRetencao"", ""PisCofinsSettingId"", ""NaturezaReceitaId"")
  VALUES (7, 1, '2025-01-01', 120, 20, 100, {anterior}, 3), (7, 1, '2024-12-01', 50, 50, 0, {anterior}, 3);
INSERT INTO ""SBO_TaxOne"".""PisCofins1300RetencaoUsada"" (""EntidadeId"", ""PisCofinsSettingId"", ""PisCofins1300Id"", ""PeriodoUsoRetencao"", ""RetencaoUtilizada"")
  SELECT 7, {anterior}, ""Id"", '2025-01-01', 20 FROM ""SBO_TaxOne"".""PisCofins1300"" WHERE ""SaldoRetencao"" = 100;
INSERT INTO ""SBO_TaxOne"".""PisCofins1700"" (""EntidadeId"", ""IndicadorRetencaoFonte"", ""Periodo"", ""ValorTotalRetencao"", ""SaldoRetencao"", ""PisCofinsSettingId"", ""NaturezaReceitaId"")
  VALUES (7, 1, '2025-01-01', 460, 460, {anterior}, 3);");

            var saida = Executar("Controle de retenções PIS/COFINS (1300/1700)", 2);

            // Only one 1300 row is expected: of the two January rows, the one with balance 100 is
            // carried and the zero-balance one is not. The expected text is formatted with N2 in
            // the current culture, so the task's summary must use the same formatting to match.
            Assert.Equal($"1300: 1 registro(s), saldo {100m:N2}; 1700: 1 registro(s), saldo {460m:N2}", saida);
            // The carried 1300 row is found as one that does not belong to January and is flagged
            // RetencaoPeriodoAnterior = 1, and it must bring along the used retention of 20. The
            // value is printed with InvariantCulture, so the expected text is "20.00" on any
            // machine.
            Assert.Equal("20.00", Escalar<decimal>($@"SELECT u.""RetencaoUtilizada"" FROM ""SBO_TaxOne"".""PisCofins1300RetencaoUsada"" u JOIN ""SBO_TaxOne"".""PisCofins1300"" r ON r.""Id"" = u.""PisCofins1300Id""
  WHERE r.""PisCofinsSettingId"" <> {anterior} AND r.""RetencaoPeriodoAnterior"" = 1").ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void O_regime_de_caixa_consolida_por_conta_os_lancamentos_manuais_das_contas_do_1900()
        {
            _programa.Sql(@"
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoRegimeCaixa1900"" (""EntidadeId"", ""ContaContabil"", ""CSTPIS"", ""CSTCOFINS"") VALUES (7, '3.1.1.01', '01', '01');
INSERT INTO ""SBODEMOBR"".""OJDT"" (""TransId"", ""TransType"", ""RefDate"") VALUES (901, '30', '2025-03-10'), (902, '30', '2025-03-20'), (903, '13', '2025-03-20'), (904, '30', '2025-04-02');
INSERT INTO ""SBODEMOBR"".""JDT1"" (""TransId"", ""Line_ID"", ""Account"", ""Debit"", ""Credit"") VALUES
  (901, 0, '3.1.1.01', 0, 1000), (901, 1, '1.1.2.01', 1000, 0), (902, 0, '3.1.1.01', 150, 0), (903, 0, '3.1.1.01', 0, 5000), (904, 0, '3.1.1.01', 0, 7000);");

            // Month 3 is March 2025, the month of entries 901 to 903. The line reports the account
            // with its configured CST codes.
            Assert.Equal($"3.1.1.01 CST PIS 01 COFINS 01: {850m:N2}", Executar("Regime de caixa PIS/COFINS (consolidação contábil)", 3));
        }

        /// <summary>
        /// The F100 sheet uses '.' as its decimal separator. Empty cells such as Tipo de Operação
        /// must still import, and the check expects TipoOperacaoId 1 in the stored row.
        /// </summary>
        [Fact]
        public void A_importacao_do_F100_grava_as_linhas_da_planilha_na_escrituracao()
        {
            var id = Escrituracao(4);

            var saida = Importar("Importação do F100 (planilha)", 4, "F100",
                new object[] { "Entidade", "Data de Operação", "Código do Parceiro", "Nome do Parceiro", "Código do Item", "Descrição do Item", "Valor do Item", "CST do PIS", "Base de Cálculo do PIS", "Aliquota do PIS", "Valor do PIS",
                    "CST do COFINS", "Base de Cálculo do COFINS", "Aliquota do COFINS", "Valor do COFINS", "Conta Contábil",
                    "Centro de Custo", "Info. Complementar", "Natureza da Receita", "Cfop", "Utilizacao", "Tipo de Operação", "Base de Cálculo de Crédito", "Origem do Crédito", "Contribuição Social Apurada" },
                new object[] { "7", "2025-04-15", "C001", "Cliente Alfa", "S01", "Locação", "1000", "01", "1000", "1.65", "16.5", "01", "1000", "7.6", "76", "3.1.1.01", "", "", "", "", "", "", "", "", "" });

            Assert.Equal($"F100 da escrituração: 1, valor {1000m:N2}", saida);
            // round(…, 2) concatenated with || prints numbers with '.', so 16.5 reads back as
            // "16.50". The row is found through the setting Id that Escrituracao returned.
            Assert.Equal("01 1 16.50 76.00", Escalar<string>($@"SELECT ""CstPis"" || ' ' || ""TipoOperacaoId"" || ' ' || round(""ValorPis"", 2) || ' ' || round(""ValorCofins"", 2) FROM ""SBO_TaxOne"".""PisCofinsF100"" WHERE ""PisCofinsSettingId"" = {id}"));
        }

        /// <summary>
        /// Unlike the F100 test, the decimal cells here use a comma ("1,65", "3,3", "15,2"). The
        /// expected 3.30 and 15.20 show that the importer reads the comma as the decimal separator.
        /// </summary>
        [Fact]
        public void A_importacao_do_F120_grava_os_encargos_da_planilha_na_escrituracao()
        {
            var id = Escrituracao(5);

            var saida = Importar("Importação do F120 (planilha)", 5, "F120",
                new object[] { "Entidade", "Data Mov.", "Bens/Grupo", "Aquisição", "Utilização", "Valor Encargo Depreciação/Amort.", "Valor Parcela Encargo Depreciação/Amort.",
                    "CST do PIS", "Base de Cálculo do PIS", "Aliquota do PIS", "Valor do PIS", "CST do COFINS", "Base de Cálculo do COFINS", "Aliquota do COFINS", "Valor do COFINS",
                    "Conta Contábil", "Centro de Custo", "Info. Complementar", "Tipo de Crédito do F120" },
                new object[] { "7", "2025-05-31", "1", "1", "1", "200", "200", "50", "200", "1,65", "3,3", "50", "200", "7,6", "15,2", "1.2.3.01", "", "", "1" });

            // This summary has only a count, with no value part, unlike the F100 one.
            Assert.Equal("F120 da escrituração: 1", saida);
            Assert.Equal("50 3.30 15.20", Escalar<string>($@"SELECT ""CstPis"" || ' ' || round(""ValorPis"", 2) || ' ' || round(""ValorCofins"", 2) FROM ""SBO_TaxOne"".""PisCofinsF120"" WHERE ""PisCofinsSettingId"" = {id}"));
        }

        /// <summary>
        /// This sheet has no Entidade column, yet the row is expected under the June 2025 setting
        /// of entity 7 that the task was run for.
        /// </summary>
        [Fact]
        public void A_importacao_do_F600_grava_as_retencoes_da_planilha_na_escrituracao()
        {
            var id = Escrituracao(6);

            var saida = Importar("Importação do F600 (planilha)", 6, "F600",
                new object[] { "Natureza da Retenção", "Data da Retenção", "Base de Cálculo", "Valor Total Retido", "Cod. Receita", "Natureza da Receita", "Cnpj", "Valor Pis Retido", "Valor Cofins Retido", "Condição da PJ Declarante" },
                new object[] { "1", "2025-06-10", "10000", "465", "5952", "0", "11222333000181", "65", "300", "0" });

            Assert.Equal("F600 da escrituração: 1", saida);
            // ReceitaId is checked against the Cod. Receita cell. The retained PIS and COFINS are
            // checked against their own cells, which add up to Valor Total Retido (65 + 300 =
            // 465).
            Assert.Equal("5952 65.00 300.00", Escalar<string>($@"SELECT ""ReceitaId"" || ' ' || round(""ValorPisRetido"", 2) || ' ' || round(""ValorCofinsRetido"", 2) FROM ""SBO_TaxOne"".""PisCofinsF600"" WHERE ""PisCofinsSettingId"" = {id}"));
        }

        /// <summary>
        /// The dates here are dd/MM/yyyy, and the summary counts per entity ("F200 da entidade"),
        /// yet the stored row must still carry the July setting Id.
        /// </summary>
        [Fact]
        public void A_importacao_do_F200_grava_as_vendas_imobiliarias_da_planilha_na_escrituracao()
        {
            var id = Escrituracao(7);

            var saida = Importar("Importação do F200 (planilha)", 7, "F200",
                new object[] { "Indicador Operacação", "Ind. Unid. Imob. Vendida", "Ident. Empreendimento", "Descrição Unidade", "Nº Contrato", "CPF/CNPJ Comprador", "Data Operação venda",
                    "Data Movimento", "Total venda atualizado", "Vl. Receb. Ant. à escrituração", "Vl. Total Receb.", "CST PIS", "Base Cálc PIS", "AlÍq. PIS", "Valor PIS", "CST COFINS",
                    "Base Cálc. COFINS", "Alíq. COFINS", "Valor COFINS", "% Receita Total Recebida", "Ind. Nat. Empreendimento", "Inf. Complementares" },
                new object[] { "01", "01", "RES-01", "Apto 101", "C-77", "12345678909", "15/07/2025", "20/07/2025", "300000", "0", "30000", "01", "30000", "0.65", "195", "01",
                    "30000", "3", "900", "10", "1", "" });

            Assert.Equal("F200 da entidade: 1", saida);
            // The contract number C-77 identifies the row. PIS 195 = 30000 × 0.65% and COFINS 900
            // = 30000 × 3% are the sheet's own values and are expected to be stored as given.
            Assert.Equal("C-77 195.00 900.00", Escalar<string>($@"SELECT ""NumeroContratoVenda"" || ' ' || round(""ValorPis"", 2) || ' ' || round(""ValorCofins"", 2) FROM ""SBO_TaxOne"".""PisCofinsF200"" WHERE ""PisCofinsSettingId"" = {id}"));
        }
    
        /// <summary>
        /// A provisão pela janela: para a escrituração apurada, o débito do M205 (campo 08) do M200 vira a nota de entrada da
        /// configuração do PIS no parceiro configurado (OPCH/PCH1), com o código de receita da DCTF, e o histórico guarda o DocEntry.
        /// </summary>
        [Fact]
        public void A_provisao_grava_a_nota_de_entrada_do_M205_apurado_na_OPCH()
        {
            // StatusApuracaoPisCofins 1 marks August as already assessed, the state the summary
            // requires for the provision.
            var id = Escrituracao(8, @", ""StatusApuracaoPisCofins""", ", 1");
            // Seeds one M200 with an M205 for field 8 and a debit of 16.5, plus an apportionment
            // configuration for entity 7. A provision configuration for 'Pis' hangs from it by Id
            // and carries the partner, CFOP, tax code, account and comment text.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""PisCofinsM200"" (""EntidadeId"", ""DocDate"", ""ValorContribNaoCumulativa"", ""ValorTotalContribRecolherPagar"", ""PisCofinsSettingId"") VALUES (7, '2025-08-31', 16.5, 16.5, {id});
INSERT INTO ""SBO_TaxOne"".""PisCofinsM205"" (""PisCofinsM200Id"", ""NumeroCampo"", ""CodigoReceita"", ""ValorDebito"")
  SELECT ""Id"", 8, '691201', 16.5 FROM ""SBO_TaxOne"".""PisCofinsM200"" WHERE ""PisCofinsSettingId"" = {id};
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoRateioProporcionalPISCOFINS"" (""EntidadeId"") VALUES (7);
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoProvisaoPISCOFINS"" (""ConfiguracaoRateioProporcionalPISCOFINSId"", ""Imposto"", ""CodParceiro"", ""NomeParceiro"", ""CFOP"", ""CodSeq"", ""ModelId"", ""CodigoImposto"", ""CodigoConta"", ""Obervacoes"")
  SELECT ""Id"", 'Pis', 'F0002', 'RECEITA FEDERAL', '1949', 1, 39, 'ISENTO', '2.1.3.02', 'PIS 08/2025' FROM ""SBO_TaxOne"".""ConfiguracaoRateioProporcionalPISCOFINS"" WHERE ""EntidadeId"" = 7;");

            var saida = Executar("Provisão PIS/COFINS", 8);

            // The DocEntry is read from the history rather than predicted, then used both in the
            // expected summary and to find the OPCH and PCH1 rows.
            var docEntry = Escalar<int>($@"SELECT ""DocEntry"" FROM ""SBO_TaxOne"".""HistoricoProvisaoPISCOFINS"" WHERE ""PisCofinsSettingId"" = {id}");
            Assert.Equal($"Nota de entrada {docEntry}: {16.5m:N2}", saida);
            // Header checks: the partner comes from the configuration, the date from the M200
            // DocDate, the total equals the M205 debit, and Comments holds the configuration's
            // Obervacoes.
            Assert.Equal("F0002 2025-08-31 16.50 PIS 08/2025", Escalar<string>(
                $@"SELECT ""CardCode"" || ' ' || to_char(""DocDate"", 'YYYY-MM-DD') || ' ' || round(""DocTotal"", 2) || ' ' || ""Comments"" FROM ""SBODEMOBR"".""OPCH"" WHERE ""DocEntry"" = {docEntry}"));
            // The single line carries Imposto as its description, with the configured account,
            // CFOP and tax code, at the same 16.50.
            Assert.Equal("Pis 2.1.3.02 1949 ISENTO 16.50", Escalar<string>(
                $@"SELECT ""Dscription"" || ' ' || ""AcctCode"" || ' ' || ""CFOPCode"" || ' ' || ""TaxCode"" || ' ' || round(""LineTotal"", 2) FROM ""SBODEMOBR"".""PCH1"" WHERE ""DocEntry"" = {docEntry}"));
            // A second run for the same month must throw, with a message asking to cancel, while
            // the first note is still recorded in the history.
            Assert.Contains("Cancele-as", Assert.ThrowsAny<Exception>(() => Executar("Provisão PIS/COFINS", 8)).Message);
        }

        /// <summary>
        /// A contabilização pela janela: o F100 da escrituração apurada vira um lançamento (OJDT/JDT1) por data, com o PIS e a COFINS
        /// nas contas da configuração do F100, o F120 outro, pelas contas do seu tipo de crédito, e o histórico guarda o TransId e os valores;
        /// a segunda contabilização da escrituração é recusada, sem lançamento novo.
        /// </summary>
        [Fact]
        public void A_contabilizacao_lanca_o_PIS_e_a_COFINS_do_F100_nas_contas_configuradas()
        {
            // Status 1 again: only an assessed setting is accounted.
            var id = Escrituracao(9, @", ""StatusApuracaoPisCofins""", ", 1");
            // Two F100 rows share a date, so one entry is expected with PIS 16.5 + 3.3 = 19.8 and
            // COFINS 76 + 15.2 = 91.2. The F120 configuration is keyed by TipoCreditoF120Id 1, the
            // same as the F120 row.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""PisCofinsF100"" (""EntidadeId"", ""DocDate"", ""CstPis"", ""ValorItem"", ""ValorPis"", ""CstCofins"", ""ValorCofins"", ""ContaContabil"", ""TipoOperacaoId"", ""PisCofinsSettingId"")
  VALUES (7, '2025-09-10', '01', 1000, 16.5, '01', 76, '3.1.1.01', 1, {id}), (7, '2025-09-10', '01', 200, 3.3, '01', 15.2, '3.1.1.01', 1, {id});
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoContabilizacaoPISCOFINS"" (""EntidadeId"", ""ContaCreditoPIS"", ""ContaDebitoPIS"", ""ContaCreditoCOFINS"", ""ContaDebitoCOFINS"", ""TipoContabilizacao"", ""Observacao"")
  VALUES (7, '2.1.3.02', '3.2.1.02', '2.1.3.03', '3.2.1.03', 2, 'F100 09/2025');
INSERT INTO ""SBO_TaxOne"".""PisCofinsF120"" (""EntidadeId"", ""DataMovimento"", ""CstPis"", ""ValorPis"", ""CstCofins"", ""ValorCofins"", ""TipoCreditoF120Id"", ""PisCofinsSettingId"")
  VALUES (7, '2025-09-30', '50', 3.3, '50', 15.2, 1, {id});
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoContabilizacaoPISCOFINSF120"" (""EntidadeId"", ""ContaCreditoPIS"", ""ContaDebitoPIS"", ""ContaCreditoCOFINS"", ""ContaDebitoCOFINS"", ""Observacao"", ""TipoCreditoF120Id"")
  VALUES (7, '1.1.5.01', '3.2.2.01', '1.1.5.02', '3.2.2.02', 'F120 09/2025', 1);");

            var saida = Executar("Contabilização PIS/COFINS (M205/M605, F100, F120)", 9);

            // The history rows are told apart by TipoContabilizacao, which the lookups here expect
            // to be 2 for the F100 entry and 3 for the F120 one.
            var transId = Escalar<int>($@"SELECT ""TransId"" FROM ""SBO_TaxOne"".""HistoricoContabilizacaoPISCOFINS"" WHERE ""PisCofinsSettingId"" = {id} AND ""TipoContabilizacao"" = 2");
            var transIdF120 = Escalar<int>($@"SELECT ""TransId"" FROM ""SBO_TaxOne"".""HistoricoContabilizacaoPISCOFINS"" WHERE ""PisCofinsSettingId"" = {id} AND ""TipoContabilizacao"" = 3");
            // The summary reports each entry on its own line, F100 first, joined by
            // Environment.NewLine.
            Assert.Equal($"LCM {transId}: PIS {19.8m:N2}, COFINS {91.2m:N2}{Environment.NewLine}LCM {transIdF120}: PIS {3.3m:N2}, COFINS {15.2m:N2}", saida);
            // The F120 entry's debits add up to 3.3 + 15.2 = 18.50, and its Memo comes from the
            // F120 configuration's Observacao.
            Assert.Equal("F120 09/2025 18.50", Escalar<string>($@"SELECT o.""Memo"" || ' ' || round(sum(l.""Debit""), 2) FROM ""SBODEMOBR"".""OJDT"" o JOIN ""SBODEMOBR"".""JDT1"" l ON l.""TransId"" = o.""TransId"" WHERE o.""TransId"" = {transIdF120} GROUP BY o.""Memo"""));
            Assert.Equal("F100 09/2025 2025-09-10", Escalar<string>($@"SELECT ""Memo"" || ' ' || to_char(""RefDate"", 'YYYY-MM-DD') FROM ""SBODEMOBR"".""OJDT"" WHERE ""TransId"" = {transId}"));
            // Lines are ordered by Line_ID: credit then debit for PIS, then the same for COFINS.
            // Each pair has equal amounts, so the entry balances.
            Assert.Equal("2.1.3.02 C 19.80|3.2.1.02 D 19.80|2.1.3.03 C 91.20|3.2.1.03 D 91.20", Escalar<string>(
                $@"SELECT string_agg(""Account"" || CASE WHEN ""Debit"" > 0 THEN ' D ' || round(""Debit"", 2) ELSE ' C ' || round(""Credit"", 2) END, '|' ORDER BY ""Line_ID"") FROM ""SBODEMOBR"".""JDT1"" WHERE ""TransId"" = {transId}"));
            // Counting every entry before the second run lets the last check prove that the
            // refused run added none.
            var lancamentos = Escalar<long>(@"SELECT count(*) FROM ""SBODEMOBR"".""OJDT""");
            Assert.Contains("Cancele eles", Assert.ThrowsAny<Exception>(() => Executar("Contabilização PIS/COFINS (M205/M605, F100, F120)", 9)).Message);
            Assert.Equal(lancamentos, Escalar<long>(@"SELECT count(*) FROM ""SBODEMOBR"".""OJDT"""));
        }
    
        /// <summary>
        /// Builds the expected summary shared by the apuração, recálculo and ajustes tests. M200
        /// shows the PIS amount as both non-cumulative and payable, and M600 does the same with
        /// COFINS. Cumulative is zero in both, and every line ends with Environment.NewLine,
        /// including the last.
        /// </summary>
        private static string Apuracao(decimal pis, decimal cofins) =>
            $"M200: não cumulativa {pis:N2}, cumulativa {0m:N2}, a recolher {pis:N2}{Environment.NewLine}M600: não cumulativa {cofins:N2}, cumulativa {0m:N2}, a recolher {cofins:N2}{Environment.NewLine}";

        /// <summary>
        /// A apuração pela janela: a base gravada da escrituração não cumulativa (uma saída de CST 01 a 1,65% e 7,6%) vira o M210/M610
        /// de código 01 e o M200/M600 a recolher, e a escrituração passa a apurada.
        /// </summary>
        [Fact]
        public void A_apuracao_grava_o_M200_e_o_M600_da_base_da_escrituracao()
        {
            // IncidenciaTributariaId 1 with status 0: the setting starts not assessed, and the
            // last check expects the task to move it to 1.
            var id = Escrituracao(10, @", ""IncidenciaTributariaId"", ""StatusApuracaoPisCofins""", ", 1, 0");
            // Both base rows hold the same values, one with TipoApuracao 1 keyed PIS01 and one
            // with TipoApuracao 2 keyed COFINS01. The expected 16.5 and 76 are 1000 × 1.65% and
            // 1000 × 7.6% counted once, not once per row.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""ApuracaoPisCofinsContrib"" (""EntidadeId"", ""PisCofinsSettingId"", ""ChaveBaseApuracao"", ""TipoApuracao"", ""Registro"", ""CSTPIS"", ""AliqPIS"", ""BasePIS"", ""ValorPIS"",
  ""CSTCOFINS"", ""AliqCOFINS"", ""BaseCOFINS"", ""ValorCOFINS"", ""ValorMercadoria"", ""ValorContabil"", ""ValorReceitaBruta"")
  VALUES (7, {id}, 'PIS01', 1, 'C170', '01', 1.65, 1000, 16.5, '01', 7.6, 1000, 76, 1000, 1000, 1000),
         (7, {id}, 'COFINS01', 2, 'C170', '01', 1.65, 1000, 16.5, '01', 7.6, 1000, 76, 1000, 1000, 1000);");

            Assert.Equal(Apuracao(16.5m, 76m), Executar("Apuração PIS/COFINS", 10));
            // CodigoContribSocial 1 is the code 01 of the summary. The M210 is reached through its
            // M200 because only the M200 carries the setting Id.
            Assert.Equal("1 1.65 16.50", Escalar<string>($@"SELECT m.""CodigoContribSocial"" || ' ' || round(m.""AliqPis"", 2) || ' ' || round(m.""ValorTotalContribPeriodo"", 2) FROM ""SBO_TaxOne"".""PisCofinsM210"" m
  JOIN ""SBO_TaxOne"".""PisCofinsM200"" c ON c.""Id"" = m.""PisCofinsM200Id"" WHERE c.""PisCofinsSettingId"" = {id}"));
            Assert.Equal(1, Escalar<int>($@"SELECT ""StatusApuracaoPisCofins"" FROM ""SBO_TaxOne"".""PisCofinsSetting"" WHERE ""Id"" = {id}"));
        }

        /// <summary>Grava o M200 e o M600 da escrituração, com um M210 de código 01 sobre a base dada e um M610 de código 01 sem base, e devolve o Id do M210.</summary>
        private int Apurado(int id, DateTime data, decimal basePis)
        {
            // The M200 and M210 totals start at 999, so a test can tell a recalculated value from
            // the seed. The M210 base, adjusted base and gross revenue all take basePis at 1.65%.
            // The M600/M610 pair gets no base, so COFINS comes out 0.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""PisCofinsM200"" (""EntidadeId"", ""DocDate"", ""ValorContribNaoCumulativa"", ""ValorTotalContribRecolherPagar"", ""PisCofinsSettingId"") VALUES (7, '{data:yyyy-MM-dd}', 999, 999, {id});
INSERT INTO ""SBO_TaxOne"".""PisCofinsM210"" (""EntidadeId"", ""DocDate"", ""CodigoContribSocial"", ""ValorReceitaBruta"", ""ValorBaseCalculoContribuicao"", ""ValorBaseCalculoContribuicaoAjustada"", ""AliqPis"", ""ValorTotalContribuicao"", ""ValorTotalContribPeriodo"", ""PisCofinsM200Id"")
  SELECT 7, '{data:yyyy-MM-dd}', 1, {basePis}, {basePis}, {basePis}, 1.65, 999, 999, ""Id"" FROM ""SBO_TaxOne"".""PisCofinsM200"" WHERE ""PisCofinsSettingId"" = {id};
INSERT INTO ""SBO_TaxOne"".""PisCofinsM600"" (""EntidadeId"", ""DocDate"", ""ValorContribNaoCumulativa"", ""ValorTotalContribRecolherPagar"", ""PisCofinsSettingId"") VALUES (7, '{data:yyyy-MM-dd}', 0, 0, {id});
INSERT INTO ""SBO_TaxOne"".""PisCofinsM610"" (""EntidadeId"", ""DocDate"", ""CodigoContribSocial"", ""AliqCofins"", ""PisCofinsM600Id"")
  SELECT 7, '{data:yyyy-MM-dd}', 1, 7.6, ""Id"" FROM ""SBO_TaxOne"".""PisCofinsM600"" WHERE ""PisCofinsSettingId"" = {id};");
            // The M210 is found through its M200's setting, so there must be a single M200 per
            // setting.
            return Escalar<int>($@"SELECT m.""Id"" FROM ""SBO_TaxOne"".""PisCofinsM210"" m JOIN ""SBO_TaxOne"".""PisCofinsM200"" c ON c.""Id"" = m.""PisCofinsM200Id"" WHERE c.""PisCofinsSettingId"" = {id}");
        }

        /// <summary>
        /// O recálculo pela janela: o M210 gravado é recalculado com o acréscimo da base do M215 (200) e a redução do M220 (10), e o M200
        /// passa a somar o M210 recalculado (1200 × 1,65% − 10).
        /// </summary>
        [Fact]
        public void O_recalculo_refaz_o_M210_com_os_ajustes_da_base_e_da_contribuicao_e_o_M200_com_ele()
        {
            // This setting starts as assessed (1), unlike the one in the apuração test.
            var id = Escrituracao(11, @", ""IncidenciaTributariaId"", ""StatusApuracaoPisCofins""", ", 1, 1");
            var m210 = Apurado(id, new DateTime(2025, 11, 30), 1000m);
            // M215 with IndTipoAjusteId 1 adds 200 to the base, and M220 with IndTipoAjusteId 0
            // takes 10 off the contribution.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""PisCofinsM215"" (""EntidadeId"", ""DocDate"", ""IndTipoAjusteId"", ""ValorAjuste"", ""CodAjuste"", ""PisCofinsM210Id"") VALUES (7, '2025-11-30', 1, 200, '01', {m210});
INSERT INTO ""SBO_TaxOne"".""PisCofinsM220"" (""EntidadeId"", ""DocDate"", ""IndTipoAjusteId"", ""ValorAjuste"", ""CodAjuste"", ""PisCofinsM210Id"", ""CodigoContribSocial"") VALUES (7, '2025-11-30', 0, 10, '06', {m210}, 1);");

            // 1000 + 200 = 1200, 1200 × 1.65% = 19.80, and 19.80 − 10 = 9.80, which replaces the
            // seeded 999 in the M200. COFINS stays 0 because the M610 has no base.
            Assert.Equal(Apuracao(9.8m, 0m), Executar("Recálculo da apuração PIS/COFINS", 11));
            // Checks each step on the M210 itself: adjusted base 1200, contribution 19.80, period
            // total 9.80.
            Assert.Equal("1200.00 19.80 9.80", Escalar<string>($@"SELECT round(""ValorBaseCalculoContribuicaoAjustada"", 2) || ' ' || round(""ValorTotalContribuicao"", 2) || ' ' || round(""ValorTotalContribPeriodo"", 2) FROM ""SBO_TaxOne"".""PisCofinsM210"" WHERE ""Id"" = {m210}"));
        }

        /// <summary>Os ajustes pela janela: o acréscimo do M220 gravado no M210 entra no total do período do M210 e no M200.</summary>
        [Fact]
        public void Os_ajustes_somam_o_M220_do_M210_ao_total_do_periodo_e_ao_M200()
        {
            var id = Escrituracao(12, @", ""IncidenciaTributariaId"", ""StatusApuracaoPisCofins""", ", 1, 1");
            var m210 = Apurado(id, new DateTime(2025, 12, 31), 1000m);
            // The seeded 999 is replaced by 16.5 so the sum can be traced: 16.5 plus the M220
            // increase of 3.5 (IndTipoAjusteId 1) gives 20.00, expected both in
            // ValorTotalContribPeriodo and in the M200.
            _programa.Sql($@"
UPDATE ""SBO_TaxOne"".""PisCofinsM210"" SET ""ValorTotalContribuicao"" = 16.5 WHERE ""Id"" = {m210};
INSERT INTO ""SBO_TaxOne"".""PisCofinsM220"" (""EntidadeId"", ""DocDate"", ""IndTipoAjusteId"", ""ValorAjuste"", ""CodAjuste"", ""PisCofinsM210Id"", ""CodigoContribSocial"") VALUES (7, '2025-12-31', 1, 3.5, '01', {m210}, 1);");

            Assert.Equal(Apuracao(20m, 0m), Executar("Ajustes das contribuições PIS/COFINS", 12));
            Assert.Equal("3.50 20.00", Escalar<string>($@"SELECT round(""ValorAjusteAcrescimo"", 2) || ' ' || round(""ValorTotalContribPeriodo"", 2) FROM ""SBO_TaxOne"".""PisCofinsM210"" WHERE ""Id"" = {m210}"));
        }

        /// <summary>Os créditos pela janela: a base de entradas de CST 50 da escrituração não cumulativa dá o crédito do PIS e da COFINS.</summary>
        [Fact]
        public void Os_creditos_vem_da_base_de_entradas_com_CST_de_credito()
        {
            // Only the incidence is set here; the status column is left out of the insert.
            var id = Escrituracao(13, @", ""IncidenciaTributariaId""", ", 1");
            // TipoApuracao 3 marks entries. The CST 50 row carries 8.25 and 38 (500 × 1.65% and
            // 500 × 7.6%), and the CST 70 row carries zero values, so the expected totals equal
            // those of the CST 50 row.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""ApuracaoPisCofinsContrib"" (""EntidadeId"", ""PisCofinsSettingId"", ""ChaveBaseApuracao"", ""TipoApuracao"", ""Registro"", ""CSTPIS"", ""AliqPIS"", ""BasePIS"", ""ValorPIS"",
  ""CSTCOFINS"", ""AliqCOFINS"", ""BaseCOFINS"", ""ValorCOFINS"", ""ValorMercadoria"", ""ValorContabil"", ""TipoCreditoId"", ""BaseCalculoCreditoId"")
  VALUES (7, {id}, 'E50', 3, 'C170', '50', 1.65, 500, 8.25, '50', 7.6, 500, 38, 500, 500, 101, 1),
         (7, {id}, 'E70', 3, 'C170', '70', 0, 0, 0, '70', 0, 0, 0, 300, 300, 101, 1);");

            Assert.Equal($"Créditos apurados: PIS {8.25m:N2}, COFINS {38m:N2}", Executar("Créditos PIS/COFINS", 13));
        }

        /// <summary>Os CST com crédito da entidade (CstComCreditContrib.GetBy) levam a descrição do CST da empresa do SAP (OCST).</summary>
        [Fact]
        public void Os_CST_com_credito_levam_a_descricao_da_empresa_do_SAP()
        {
            // Only the company's description for CST 50 is added. The Single below requires
            // exactly one CST 50 in entity 7's list.
            _programa.Sql(@"INSERT INTO ""SBODEMOBR"".""OCST"" (""Code"", ""Descr"") VALUES ('50', 'Operação com Direito a Crédito');");

            Assert.Equal("Operação com Direito a Crédito", PisCofins.Settings.CstComCreditContrib.GetBy(7).Single(c => c.CstId == "50").CstName);
        }

        /// <summary>
        /// Com o F600 automático da escrituração, os créditos pela janela carregam a venda com PIS e COFINS retidos como F600, com a natureza da retenção do código
        /// de retenção (OWHT.U_TX_NatRet 03, pessoa jurídica de direito privado), o código da receita (OffClCode) e os valores retidos.
        /// </summary>
        [Fact]
        public void O_F600_automatico_leva_a_natureza_da_retencao_do_codigo_de_retencao()
        {
            // Month 3 is March 2025, the month of invoice 3301. RegistroF600 1 turns on the
            // automatic F600 for this setting.
            var id = Escrituracao(3, @", ""IncidenciaTributariaId"", ""RegistroF600""", ", 1, 1");
            // Withholding types 31 and 32 are named PIS and COFINS. Codes PR03 and CR03 share the
            // revenue code and U_TX_NatRet '03'. Invoice 3301 withholds 6.5 and 30 on a taxable
            // 1000, with the buyer's tax id in INV12.
            _programa.Sql(@"INSERT INTO ""SBODEMOBR"".""OWTT"" (""WTTypeId"", ""Name"") VALUES (31, 'PIS'), (32, 'COFINS');
INSERT INTO ""SBODEMOBR"".""OWHT"" (""WTCode"", ""OffClCode"", ""WTTypeId"", ""U_TX_NatRet"") VALUES ('PR03', '5952', 31, '03'), ('CR03', '5952', 32, '03');
INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""CANCELED"", ""DocDate"", ""CardCode"", ""CardName"", ""Serial"") VALUES (3301, 'N', '2025-03-10', 'C03', 'Cliente Privado', 3301);
INSERT INTO ""SBODEMOBR"".""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"") VALUES (3301, '13', '11.222.333/0001-81');
INSERT INTO ""SBODEMOBR"".""INV5"" (""AbsEntry"", ""WTCode"", ""TaxbleAmnt"", ""WTAmnt"") VALUES (3301, 'PR03', 1000, 6.5), (3301, 'CR03', 1000, 30);");

            // The summary text is not checked; only the F600 row the task writes is.
            Executar("Créditos PIS/COFINS", 3);

            // NaturezaRetencaoId reads back as 3 from the text '03', and the retained values match
            // the WTAmnt of each withholding line.
            Assert.Equal("3 5952 6.50 30.00", Escalar<string>($@"SELECT ""NaturezaRetencaoId"" || ' ' || ""ReceitaId"" || ' ' || round(""ValorPisRetido"", 2) || ' ' || round(""ValorCofinsRetido"", 2) FROM ""SBO_TaxOne"".""PisCofinsF600"" WHERE ""PisCofinsSettingId"" = {id}"));
        }
    
        /// <summary>
        /// Os créditos da apuração pela janela: o tipo de crédito do M100 e a natureza da base do M105 vêm da configuração da entidade para o CST,
        /// o CFOP, a utilização e as alíquotas da entrada (CST 50, CFOP 2102: 101 e 01); a entrada sem configuração (CFOP 1102) fica com o código 0,
        /// que o M100 e o M105 escrevem vazio, e a natureza "Nenhum(a)"; os dois M100 da mesma apuração são gravados, cada um com o seu número.
        /// </summary>
        [Fact]
        public void O_tipo_de_credito_e_a_natureza_da_base_vem_da_configuracao_da_entrada()
        {
            // Month 16 is April 2026, so the M100 and M105 rows below are found by DocDate
            // 2026-04-30, the last day of that month.
            var id = Escrituracao(16, @", ""IncidenciaTributariaId"", ""StatusApuracaoPisCofins""", ", 1, 0");
            // Both entries are CST 50 at 1.65% and 7.6% with Utilizacao '0'. Only CFOP 2102 has a
            // configuration, stored with Utilizacao -1, and the expected 101 for the 2102 entry
            // shows that this configuration is applied to it. The subselect finds the
            // configuration by that -1 to hang type 101 and base 1 from it.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""ApuracaoPisCofinsContrib"" (""EntidadeId"", ""PisCofinsSettingId"", ""ChaveBaseApuracao"", ""TipoApuracao"", ""Registro"", ""CSTPIS"", ""AliqPIS"", ""BasePIS"", ""ValorPIS"",
  ""CSTCOFINS"", ""AliqCOFINS"", ""BaseCOFINS"", ""ValorCOFINS"", ""ValorMercadoria"", ""ValorContabil"", ""Cfop"", ""Utilizacao"")
  VALUES (7, {id}, 'E2102', 3, 'C170', '50', 1.65, 1500, 24.75, '50', 7.6, 1500, 114, 1500, 1500, '2102', '0'),
         (7, {id}, 'E1102', 3, 'C170', '50', 1.65, 200, 3.3, '50', 7.6, 200, 15.2, 200, 200, '1102', '0');
INSERT INTO ""SBO_TaxOne"".""NaturezaTipoCreditoConfig"" (""EntidadeId"", ""Cst"", ""Cfop"", ""Utilizacao"", ""AliqPis"", ""AliqCofins"") VALUES (7, '50', '2102', -1, 1.65, 7.6);
INSERT INTO ""SBO_TaxOne"".""TipoCreditoNaturezaConfiguracao"" (""NaturezaTipoCreditoConfigId"", ""TipoCreditoId"", ""BaseCalculoCreditoId"") SELECT ""Id"", 101, 1 FROM ""SBO_TaxOne"".""NaturezaTipoCreditoConfig"" WHERE ""Utilizacao"" = -1;");

            Executar("Apuração PIS/COFINS", 16);

            // Ordered by TipoCredito, the unconfigured 1102 entry (200) comes first with 0, then
            // the 2102 entry (1500) with 101. Two rows also show that both M100 were written.
            Assert.Equal("0 200.00;101 1500.00", Escalar<string>($@"SELECT string_agg(""TipoCredito"" || ' ' || round(""ValorBaseCalculo"", 2), ';' ORDER BY ""TipoCredito"") FROM ""SBO_TaxOne"".""PisCofinsM100"" WHERE ""DocDate"" = '2026-04-30'"));
            // The base code prints as 0 with "Nenhum(a)" for the 1102 entry, and as 01 with its
            // description for 2102.
            Assert.Equal("0 Nenhum(a);01 Aquisição de bens para revenda", Escalar<string>($@"SELECT string_agg(""CodigoBaseCalculoCredito"" || ' ' || ""DescricaoCredito"", ';' ORDER BY ""CodigoBaseCalculoCredito"") FROM ""SBO_TaxOne"".""PisCofinsM105"" WHERE ""DocDate"" = '2026-04-30'"));
        }

        /// <summary>
        /// O arquivo da EFD Contribuições pela janela: a compra de duas linhas de CST 50, CFOP 2102 e utilização 9, a 1,65% e 7,6%, vai aos C170 e
        /// à apuração do arquivo, e o M100 e o M105 saem com o tipo de crédito (101) e a natureza da base (01) da configuração da entidade.
        /// O plano de contas da empresa não tem o campo de usuário U_TX_RegCaixa. A escrituração é de sociedade em conta de participação: o 0140 leva
        /// o CNPJ da entidade ostensiva (8).
        /// </summary>
        [Fact]
        public void O_arquivo_escreve_o_M100_e_o_M105_da_compra_com_o_credito_da_configuracao()
        {
            // Month 17 is May 2026, the date of purchase 601. IndicadorNaturezaId 5 goes with the
            // SociedadeEmContaDeParticipacao row below, which links entity 7 to entity 8.
            Escrituracao(17, @", ""IncidenciaTributariaId"", ""StatusApuracaoPisCofins"", ""IndicadorNaturezaId""", ", 1, 0, 5");
            // Seeds entity 8 with its CNPJ, the link from 7 to 8, and a credit configuration for
            // CST 50, CFOP 2102 and usage 9. SET search_path makes the later unqualified names
            // resolve to the SBODEMOBR schema. There the OACT user field is dropped and a two-line
            // purchase (1000 and 500) is built, with PIS and COFINS tax lines per line through tax
            // types 21 and 22.
            _programa.Sql($@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"") VALUES (8, 'OSTENSIVA', '44555666000172');
INSERT INTO ""SBO_TaxOne"".""SociedadeEmContaDeParticipacao"" (""Entidade"", ""EntidadeOstensiva"") VALUES (7, 8);
INSERT INTO ""SBO_TaxOne"".""NaturezaTipoCreditoConfig"" (""EntidadeId"", ""Cst"", ""Cfop"", ""Utilizacao"", ""AliqPis"", ""AliqCofins"") VALUES (7, '50', '2102', 9, 1.65, 7.6);
INSERT INTO ""SBO_TaxOne"".""TipoCreditoNaturezaConfiguracao"" (""NaturezaTipoCreditoConfigId"", ""TipoCreditoId"", ""BaseCalculoCreditoId"") SELECT ""Id"", 101, 1 FROM ""SBO_TaxOne"".""NaturezaTipoCreditoConfig"" WHERE ""Utilizacao"" = 9;
SET search_path TO ""SBODEMOBR"";
ALTER TABLE ""OACT"" DROP COLUMN IF EXISTS ""U_TX_RegCaixa"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (21, 'PIS'), (22, 'COFINS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (21, 'PIS', 21), (22, 'COFINS', 22);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (61, '55');
INSERT INTO ""OITM"" (""ItemCode"", ""ItemName"") VALUES ('P001', 'Peca'), ('P002', 'Porca');
INSERT INTO ""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"") VALUES (601, 601, '18', 'N', '2026-05-10', '2026-05-10', 'F001', 'Fornecedor', 9001, 61);
INSERT INTO ""PCH1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTfPIS"", ""CSTfCOFINS"", ""Usage"") VALUES (601, 0, '18', 'P001', 1, 1000, 1000, '2102', '50', '50', 9), (601, 1, '18', 'P002', 1, 500, 500, '2102', '50', '50', 9);
INSERT INTO ""PCH12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (601, '18', '11.444.777/0001-61', 'SP');
INSERT INTO ""PCH4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (601, 0, '18', 21, 1000, 1.65, 16.5), (601, 0, '18', 22, 1000, 7.6, 76), (601, 1, '18', 21, 500, 1.65, 8.25), (601, 1, '18', 22, 500, 7.6, 38);");
            // A fresh folder named by a Guid keeps this run's output file apart from any other.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // For this task the returned string is the path of the file written into that folder.
            var arquivo = Executar("EFD Contribuições", 17, pasta);
            // Read as ISO-8859-1 so that accented text such as "Aquisição" compares correctly.
            var linhas = File.ReadAllLines(arquivo, System.Text.Encoding.GetEncoding("ISO-8859-1"));

            // Each purchase line must give one C170, identified by CFOP 2102 followed by usage 9.
            Assert.Equal(2, linhas.Count(l => l.StartsWith("|C170|") && l.Contains("|2102|9|")));
            // Only the leading fields are compared. Splitting "|M100|101|0|1500,00|1,6500|…" on
            // '|' yields an empty first item, so Take(6) plus the trailing '|' rebuilds
            // "|M100|101|0|1500,00|1,6500|", and Take(5) does the same for M105. The base 1500,00
            // is 1000 + 500, written with comma decimals.
            Assert.Equal(new[] { "|M100|101|0|1500,00|1,6500|", "|M105|01|50|1500,00|" }, linhas.Where(l => l.StartsWith("|M10")).Select(l => string.Join("|", l.Split('|').Take(l.StartsWith("|M100") ? 6 : 5)) + "|"));
            // The M105 description is its last field.
            Assert.EndsWith("|Aquisição de bens para revenda|", linhas.Single(l => l.StartsWith("|M105|")));
            // The 0140 carries entity 7's id together with the CNPJ inserted for entity 8.
            Assert.StartsWith("|0140|7|INDUSTRIA PERNAMBUCANA|44555666000172|", linhas.Single(l => l.StartsWith("|0140|")));
        }

        /// <summary>
        /// Os ajustes da planilha pela janela: a linha válida da folha M220 vira um M220 do M210 gravado da escrituração, com o código
        /// da contribuição dele; a linha com código de ajuste inválido fica de fora.
        /// </summary>
        [Fact]
        public void Os_ajustes_M220_da_planilha_sao_gravados_no_M210_da_escrituracao()
        {
            // Month 14 is February 2026, and Apurado dates its rows 2026-02-28, the last day of
            // that month.
            var id = Escrituracao(14, @", ""IncidenciaTributariaId""", ", 1");
            var m210 = Apurado(id, new DateTime(2026, 2, 28), 1000m);

            // The first row is valid, with a comma decimal (150,25). The second has the code 'x'
            // and must be skipped, so the summary counts one M220 and no M620.
            var saida = Importar("Ajustes M220/M620 (planilha)", 14, "M220",
                new object[] { "Indicador do tipo de ajuste", "Código do ajuste", "Valor Ajuste" },
                new object[] { "1", "6", "150,25" },
                new object[] { "0", "x", "10" });

            Assert.Equal($"M220 gravados: 1, valor {150.25m:N2}; M620 gravados: 0, valor {0m:N2}", saida);
            // CodigoContribSocial 1 is copied from the M210 that Apurado created, and CodAjuste is
            // stored as given (6).
            Assert.Equal("1 6 1 150.25", Escalar<string>($@"SELECT ""IndTipoAjusteId"" || ' ' || ""CodAjuste"" || ' ' || ""CodigoContribSocial"" || ' ' || round(""ValorAjuste"", 2) FROM ""SBO_TaxOne"".""PisCofinsM220"" WHERE ""PisCofinsM210Id"" = {m210}"));
        }
    
        /// <summary>
        /// A contribuição diferida da planilha pela janela: a linha da folha PisCofinsM230 vira um M230 manual do M210 gravado da
        /// escrituração, com o código da contribuição dele, e volta na lista do M210.
        /// </summary>
        [Fact]
        public void A_contribuicao_diferida_da_planilha_e_gravada_no_M230_do_M210_da_escrituracao()
        {
            // Month 15 is March 2026, matching both Apurado's date and the sheet's operation date
            // 2026-03-15.
            var id = Escrituracao(15, @", ""IncidenciaTributariaId""", ", 1");
            var m210 = Apurado(id, new DateTime(2026, 3, 31), 1000m);

            // The sheet is named PisCofinsM230, and its single row carries a CNPJ, credit type 101
            // and a deferred contribution of 6.6.
            var saida = Importar("Contribuição diferida M230/M630 (planilha)", 15, "PisCofinsM230",
                new object[] { "Data de Operação", "CNPJ da pessoa jurídica de direito público", "Código de Tipo de Crédito diferido no período", "Valor Total das vendas no período",
                    "Valor Total não recebido no período", "Valor da Contribuição diferida no período", "Valor do Crédito diferido no período" },
                new object[] { "2026-03-15", "00394460000141", "101", "1000", "400", "6.6", "0" });

            // One M230 and no M630 are expected, since the sheet fills only the M230 side.
            Assert.Equal("M230 do M210 1: 1; M630 do M610 1: 0", saida);
            // Comparing GeradoAutomatico to 1 gives a boolean that concatenates as "false", so the
            // row must be stored as not generated automatically.
            Assert.Equal("00394460000141 101 6.60 false", Escalar<string>($@"SELECT ""Cnpj"" || ' ' || ""CodigoTipoCredito"" || ' ' || round(""ValorContribDiferida"", 2) || ' ' || (""GeradoAutomatico"" = 1) FROM ""SBO_TaxOne"".""PisCofinsM230"" WHERE ""PisCofinsM210Id"" = {m210}"));
        }
    }
}
