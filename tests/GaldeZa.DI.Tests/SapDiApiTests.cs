using System;
using System.IO;
using System.Linq;
using GaldeZa.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, and these all repoint the shared
    /// Connection.Instance.
    /// </summary>
    [Collection("Connection")]
    public class SapDiApiTests
    {
        // A venda de março de 2024 da filial 1 (nota 1001, ICMS de 18%: 180) na empresa do SAP Business One.
        private const string VendaDeMarco = @"
SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""CardName"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '13', 'N', '2024-03-10', '2024-03-10', 'C001', 'Cliente Alfa', 1001, 39, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""unitMsr"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 2, 'UN', 500, 1000, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES (1, 0, '13', 10, 1000, 18, 180);
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""TaxId0"", ""StateB"") VALUES (1, '13', '11.222.333/0001-81', 'SP');";

        /// <summary>
        /// A contabilização de um período de ICMS fechado, pela janela contra o PostgreSQL: o cenário "imposto a pagar" da
        /// entidade lança a dívida do resumo da apuração na empresa do SAP Business One (OJDT/JDT1, débito e crédito nas contas
        /// do cenário) e o histórico do período guarda a chave do lançamento.
        /// </summary>
        [Fact]
        public void A_contabilizacao_do_periodo_fechado_grava_o_lancamento_na_OJDT_e_JDT1()
        {
            ExecutarNaEmpresa("Apuração de impostos – contabilização", @"
INSERT INTO ""SBO_TaxOne"".""ImpostoRecolhimento"" (""ImpostoId"", ""EntidadeId"", ""DiasVencimento"", ""Estado"") VALUES (3, 7, 10, 'SP');
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoResumo"" (""Entidade"", ""Imposto"", ""PeriodoApuracao"", ""UF"", ""ValorDebitoMovFiscal"", ""ValorCreditoMovFiscal"", ""ValorImpostoRecolher"", ""ValorSaldoCredorTransp"")
  VALUES (7, 3, 11, 'SP', 1800, 600, 1200, 0);
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacao"" (""Id"", ""TipoImpostoId"", ""EntidadeId"", ""TipoCenario"", ""Status"", ""Observacao"", ""TipoDataContabilizacao"") VALUES (5, 1, 7, 1, 1, 'ICMS A RECOLHER', 1);
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacaoLinha"" (""CenarioContabilizacaoId"", ""CampoApuracao"", ""CodigoContaDebito"", ""CodigoContaCredito"", ""Observacoes"")
  VALUES (5, 1, '3.1.1.01', '2.1.3.01', 'ICMS 03/2024');", saida =>
            {
                // The history table keeps the TransId of the posting under ApuracaoId 11, and it
                // is read back here to find the OJDT and JDT1 rows.
                var transId = Connection.Instance.SqlExecuteScalar<int>("SELECT \"DocEntry\" FROM \"SBO_TaxOne\".\"HistoricoContabilizacaoDocumentoGerado\" WHERE \"ApuracaoId\" = 11");
                Assert.Equal("ICMS A RECOLHER", Connection.Instance.SqlExecuteScalar<string>($"SELECT \"Memo\" FROM \"SBODEMOBR\".\"OJDT\" WHERE \"TransId\" = {transId}"));
                // Lines are aggregated in Line_ID order and rounded to two places, so the debit
                // line must come before the credit.
                Assert.Equal("3.1.1.01 D 1200.00|2.1.3.01 C 1200.00", Connection.Instance.SqlExecuteScalar<string>(
                    $"SELECT string_agg(\"Account\" || CASE WHEN \"Debit\" > 0 THEN ' D ' || round(\"Debit\", 2) ELSE ' C ' || round(\"Credit\", 2) END, '|' ORDER BY \"Line_ID\") FROM \"SBODEMOBR\".\"JDT1\" WHERE \"TransId\" = {transId}"));
                Assert.Equal("Período 11: 1 lançamentos", saida);
            });
        }

        /// <summary>
        /// A provisão do imposto apurado, pela janela: para o período fechado, a configuração de provisionamento do imposto
        /// lança a nota de entrada do valor a recolher no parceiro configurado (OPCH/PCH1), e o histórico guarda o DocEntry.
        /// </summary>
        [Fact]
        public void A_provisao_do_periodo_fechado_grava_a_nota_de_entrada_na_OPCH_e_PCH1()
        {
            // The 1200 comes from the detail row's ValorRecolher, and the note is dated on the
            // period's last day, 2024-03-31.
            ExecutarNaEmpresa("Apuração de impostos – provisão do imposto apurado", @"
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodoDetalhe"" (""PeriodoApuracaoId"", ""CodigoObrigacao"", ""ValorRecolher"", ""UF"") VALUES (11, '000', 1200, 'SP');
INSERT INTO ""SBO_TaxOne"".""ConfiguracaoProvisionamentoImposto"" (""ImpostoId"", ""CodParceiro"", ""NomeParceiro"", ""CFOP"", ""CodSeq"", ""ModelId"", ""CodigoImposto"", ""CodigoConta"", ""Obervacoes"")
  VALUES (3, 'F0001', 'SECRETARIA DA FAZENDA', '1949', 1, 39, 'ISENTO', '2.1.3.01', 'ICMS 03/2024');", saida =>
            {
                var docEntry = Connection.Instance.SqlExecuteScalar<int>("SELECT \"DocEntry\" FROM \"SBO_TaxOne\".\"HistoricoContabilizacaoDocumentoGerado\" WHERE \"ApuracaoId\" = 11");
                Assert.Equal("F0001 2024-03-31 1200.00 ICMS 03/2024", Connection.Instance.SqlExecuteScalar<string>(
                    $"SELECT \"CardCode\" || ' ' || to_char(\"DocDate\", 'YYYY-MM-DD') || ' ' || round(\"DocTotal\", 2) || ' ' || \"Comments\" FROM \"SBODEMOBR\".\"OPCH\" WHERE \"DocEntry\" = {docEntry}"));
                // Dscription is the tax description 'ICMS' inserted by the helper. Account, CFOP
                // and tax code come from the provisioning configuration.
                Assert.Equal("ICMS 2.1.3.01 1949 ISENTO 1200.00", Connection.Instance.SqlExecuteScalar<string>(
                    $"SELECT string_agg(\"Dscription\" || ' ' || \"AcctCode\" || ' ' || \"CFOPCode\" || ' ' || \"TaxCode\" || ' ' || round(\"LineTotal\", 2), '|') FROM \"SBODEMOBR\".\"PCH1\" WHERE \"DocEntry\" = {docEntry}"));
                Assert.Equal("Período 11: 1 notas de provisão", saida);
            });
        }

        /// <summary>
        /// O encerramento e a contabilização pela janela, um depois do outro: o período de ICMS aberto (03/2024) com a venda de
        /// ICMS 180 fecha, com o imposto a recolher no resumo, e a contabilização lança esse valor nas contas do cenário (OJDT/JDT1).
        /// </summary>
        [Fact]
        public void O_encerramento_fecha_o_periodo_aberto_e_a_contabilizacao_lanca_o_imposto_apurado()
        {
            // Status 1 reopens period 11, which the helper creates with Status 2. UF SP and
            // BusinessPlaceId 1 make the VendaDeMarco sale count for the entity.
            ExecutarNaEmpresa("Apuração de impostos (encerramento do período)", @"
UPDATE ""SBO_TaxOne"".""ApuracaoPeriodo"" SET ""Status"" = 1 WHERE ""ID"" = 11;
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""UF"" = 'SP', ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""ImpostoRecolhimento"" (""ImpostoId"", ""EntidadeId"", ""DiasVencimento"", ""Estado"") VALUES (3, 7, 10, 'SP');
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacao"" (""Id"", ""TipoImpostoId"", ""EntidadeId"", ""TipoCenario"", ""Status"", ""Observacao"", ""TipoDataContabilizacao"") VALUES (5, 1, 7, 1, 1, 'ICMS A RECOLHER', 1);
INSERT INTO ""SBO_TaxOne"".""CenarioContabilizacaoLinha"" (""CenarioContabilizacaoId"", ""CampoApuracao"", ""CodigoContaDebito"", ""CodigoContaCredito"", ""Observacoes"")
  VALUES (5, 1, '3.1.1.01', '2.1.3.01', 'ICMS 03/2024');
" + VendaDeMarco, saida =>
            {
                Assert.Equal("Períodos de apuração: 11 (Fechado)", saida);
                // The 180 comes from the single sale, 1000 at 18%.
                Assert.Equal(180m, Connection.Instance.SqlExecuteScalar<decimal>("SELECT \"ValorImpostoRecolher\" FROM \"SBO_TaxOne\".\"ApuracaoPeriodoResumo\" WHERE \"PeriodoApuracao\" = 11"));
                Assert.Equal("Período 11: 1 lançamentos", Tarefas.Todas.Single(t => t.Nome == "Apuração de impostos – contabilização")
                    .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = Path.GetTempPath() }));
                // JDT1 is read without a TransId filter, because this test's posting is the only
                // one in the table.
                Assert.Equal("3.1.1.01 D 180.00|2.1.3.01 C 180.00", Connection.Instance.SqlExecuteScalar<string>(
                    "SELECT string_agg(\"Account\" || CASE WHEN \"Debit\" > 0 THEN ' D ' || round(\"Debit\", 2) ELSE ' C ' || round(\"Credit\", 2) END, '|' ORDER BY \"Line_ID\") FROM \"SBODEMOBR\".\"JDT1\""));
            });
        }

        /// <summary>
        /// Os ajustes do ICMS diferido e o relatório dos ajustes do FCP, pela janela, no período de ICMS aberto (03/2024) com a venda de ICMS 180: o store
        /// é carregado como o encerramento o lê, com os impostos vinculados aos ajustes e o movimento; a venda, sem ICMS diferido nem FCP, não gera ajuste e o
        /// demonstrativo do FCP guarda débito, crédito e saldo zerados.
        /// </summary>
        [Fact]
        public void Os_ajustes_do_diferido_e_o_relatorio_do_fcp_leem_o_periodo_aberto_com_o_movimento()
        {
            ExecutarNaEmpresa("Apuração ICMS – relatório dos ajustes do FCP", @"
UPDATE ""SBO_TaxOne"".""ApuracaoPeriodo"" SET ""Status"" = 1 WHERE ""ID"" = 11;
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""UF"" = 'SP', ""BusinessPlaceId"" = 1 WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""MovimentoAjusteVinculado"" (""ImpostoId"", ""EntidadeId"", ""CodAjusteId"", ""CatImposto"", ""DataVigencia"", ""CodigoUtilizacao"") VALUES (3, 7, 'D01', 71, '2024-01-01', 3);
" + VendaDeMarco, saida =>
            {
                // Commas become dots so the expected text holds under any decimal separator. The
                // output has one line per FCP total.
                Assert.Equal(new[] { "FCP ICMS: Demonstrativo Crédito FCP ICMS = 0.00", "FCP ICMS: Demonstrativo Débito FCP ICMS = 0.00", "FCP ICMS: Demonstrativo FCP ICMS Apurado = 0.00" },
                    saida.Replace(',', '.').Split(new[] { Environment.NewLine }, StringSplitOptions.None));
                // The sale has neither deferred ICMS nor FCP, so no adjustment is generated.
                Assert.Equal("Período 11: 0 ajustes", Tarefas.Todas.Single(t => t.Nome == "Apuração ICMS – geração de ajustes (ICMS diferido)")
                    .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = Path.GetTempPath() }));
            });
        }

        /// <summary>
        /// O provisionamento de impostos retidos, pela janela: a linha do IRRF retido (conta 2.1.4.01) no lançamento da nota de
        /// entrada do período vira a nota de provisão para a Receita Federal (OPCH/PCH1, pela DI API), e o histórico
        /// (ProvisioningWtDocument) guarda a nota, o lançamento e a linha; a provisão já feita não se repete. O cancelamento
        /// cancela a nota no SAP (o documento de cancelamento na OPCH, a nota com CANCELED 'Y') e a marca no histórico.
        /// </summary>
        [Fact]
        public void O_provisionamento_de_impostos_retidos_grava_a_nota_de_provisao_na_OPCH_e_o_cancelamento_a_cancela()
        {
            ExecutarNaEmpresa("Provisionamento de impostos retidos", @"
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""UserName"" = 'galdeza' WHERE ""ID"" = 7;
INSERT INTO ""SBO_TaxOne"".""WtType"" (""Id"", ""Description"") VALUES (1, 'IRRF');
INSERT INTO ""SBO_TaxOne"".""ProvisioningWt"" (""Id"", ""TaxTypeId"", ""EntityId"", ""CardCode"", ""CardName"", ""CfopCode"", ""ModelId"", ""TaxCode"", ""LineMemo"", ""SeqCode"")
  VALUES (1, 1, 7, 'F0002', 'RECEITA FEDERAL', '1949', 39, 'ISENTO', 'IRRF 03/2024', 0);
INSERT INTO ""SBO_TaxOne"".""ProvisioningWtAcctCode"" (""ProvisioningWtId"", ""AcctCode"") VALUES (1, '2.1.4.01');
INSERT INTO ""SBODEMOBR"".""CINF"" (""CompnyName"", ""Version"") VALUES ('COMERCIO BOA VISTA', 1000230);
INSERT INTO ""SBODEMOBR"".""OCRD"" (""CardCode"", ""CardName"", ""CardType"", ""GroupNum"", ""PymCode"") VALUES ('F0002', 'RECEITA FEDERAL', 'S', 1, 'DARF');
INSERT INTO ""SBODEMOBR"".""OPCH"" (""DocEntry"", ""DocNum"", ""ObjType"", ""CANCELED"", ""DocDate"", ""CardCode"", ""DocTotal"") VALUES (1, 1, '18', 'N', '2024-03-15', 'F0001', 1000);
INSERT INTO ""SBODEMOBR"".""OJDT"" (""TransId"", ""Number"", ""TransType"", ""BaseRef"", ""RefDate"") VALUES (40, 40, '18', '1', '2024-03-15');
INSERT INTO ""SBODEMOBR"".""JDT1"" (""TransId"", ""Line_ID"", ""Account"", ""ShortName"", ""Debit"", ""Credit"", ""LineMemo"", ""RefDate"") VALUES
  (40, 0, '3.1.2.01', '3.1.2.01', 1000, 0, 'Serviços de consultoria', '2024-03-15'), (40, 1, '2.1.1.01', 'F0001', 0, 985, 'Serviços de consultoria', '2024-03-15'),
  (40, 2, '2.1.4.01', '2.1.4.01', 0, 15, 'IRRF retido', '2024-03-15');", saida =>
            {
                Assert.Equal("Nota de provisão 2: lançamento 40, linha 2", saida);
                Assert.Equal("F0002 RECEITA FEDERAL 15.00 IRRF retido 2.1.4.01 1949 ISENTO", Connection.Instance.SqlExecuteScalar<string>(
                    "SELECT O.\"CardCode\" || ' ' || O.\"CardName\" || ' ' || round(O.\"DocTotal\", 2) || ' ' || L.\"Dscription\" || ' ' || L.\"AcctCode\" || ' ' || L.\"CFOPCode\" || ' ' || L.\"TaxCode\" " +
                    "FROM \"SBODEMOBR\".\"OPCH\" O JOIN \"SBODEMOBR\".\"PCH1\" L ON L.\"DocEntry\" = O.\"DocEntry\" WHERE O.\"DocEntry\" = 2"));
                var periodo = new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = Path.GetTempPath() };
                // A second run returns the same text and creates no new note, because the history
                // already holds that posting line.
                Assert.Equal(saida, Tarefas.Todas.Single(t => t.Nome == "Provisionamento de impostos retidos").Executar(periodo));

                // Cancelling adds document 3 with CANCELED 'C' and marks note 2 as 'Y'.
                Assert.Equal("Nota de provisão 2: lançamento 40, linha 2, cancelada", Tarefas.Todas.Single(t => t.Nome == "Provisionamento de impostos retidos – cancelamento").Executar(periodo));
                Assert.Equal("2 Y|3 C", Connection.Instance.SqlExecuteScalar<string>(
                    "SELECT string_agg(\"DocEntry\" || ' ' || \"CANCELED\", '|' ORDER BY \"DocEntry\") FROM \"SBODEMOBR\".\"OPCH\" WHERE \"CardCode\" = 'F0002'"));
            });
        }

        /// <summary>
        /// Conecta o programa a um PostgreSQL novo com a empresa SBODEMOBR (o usuário do banco na OUSR), grava a entidade 7,
        /// o ICMS e o período fechado 11 (03/2024) com o SQL dado, executa a tarefa da janela no período e confere a saída e as tabelas.
        /// </summary>
        private static void ExecutarNaEmpresa(string tarefa, string sql, Action<string> conferir)
        {
            // The parameter is restored in finally, so a failing check does not leave the shared
            // connection pointing at a disposed server.
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.EmpresaSap("SBODEMOBR");
                    // The database user goes into OUSR before connecting. The SBO_TaxOne rows are
                    // written only after Conectar succeeds.
                    servidor.Sql($@"INSERT INTO ""SBODEMOBR"".""OUSR"" VALUES (1, '{PostgresDeTeste.Usuario}', 'GALDEZA', 'Y', 1);");
                    var cfg = new Configuracoes { ServerType = "Hana", Server = servidor.Servidor(), UserName = PostgresDeTeste.Usuario, Password = PostgresDeTeste.Senha, DataBase = "SBO_TaxOne", CompanyDb = "SBODEMOBR" };
                    Assert.Null(Inicio.Conectar(cfg));
                    // Every test starts from entity 7, tax 3 (ICMS) and period 11 for 03/2024 with
                    // Status 2 and StatusContabilizacao 1. The given SQL runs after this and may
                    // change it.
                    servidor.Sql(@"
INSERT INTO ""SBO_TaxOne"".""Entidade"" (""ID"", ""RazaoSocial"", ""CNPJ"", ""CompanyDb"") VALUES (7, 'COMERCIO BOA VISTA', '12345678000199', 'SBODEMOBR');
INSERT INTO ""SBO_TaxOne"".""Imposto"" (""ID"", ""Descricao"", ""Tipo"") VALUES (3, 'ICMS', 1);
INSERT INTO ""SBO_TaxOne"".""ApuracaoPeriodo"" (""ID"", ""Entidade"", ""Imposto"", ""DataInicial"", ""DataFinal"", ""Status"", ""StatusContabilizacao"") VALUES (11, 7, 3, '2024-03-01', '2024-03-31', 2, 1);
" + sql);
                    // The task is found by its exact window name and run on 03/2024, and its
                    // return text is handed to the check.
                    conferir(Tarefas.Todas.Single(t => t.Nome == tarefa)
                        .Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 3, 1), Fim = new DateTime(2024, 3, 31), Pasta = Path.GetTempPath() }));
                }
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
            }
        }
    }
}
