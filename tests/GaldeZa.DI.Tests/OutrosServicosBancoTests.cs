using System;
using System.IO;
using System.Linq;
using GaldeZa.DI.PlanoContasReferencias;
using GaldeZa.UI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>O plano referencial, o estado dos boletos, os sistemas externos (Skill, AGL/Tax4All) e a atualização do serviço local pela lista de tarefas da janela, com o banco num PostgreSQL.</summary>
    [Collection("Connection")]
    public class OutrosServicosBancoTests : IClassFixture<ProgramaConectado>
    {
        private readonly ProgramaConectado _programa;

        /// <summary>
        /// The fixture is shared by every test in the class, so each test resets the tables it
        /// reads.
        /// </summary>
        public OutrosServicosBancoTests(ProgramaConectado programa) => _programa = programa;

        /// <summary>
        /// Every task runs for entity 7 over January 2024. Pasta carries the input file path, or is
        /// empty when the task reads only the database.
        /// </summary>
        private static string Executar(string tarefa, string pasta) =>
            Tarefas.Todas.Single(t => t.Nome == tarefa).Executar(new Execucao { Entidade = "7", Inicio = new DateTime(2024, 1, 1), Fim = new DateTime(2024, 1, 31), Pasta = pasta });

        private static string Arquivo(params string[] linhas)
        {
            // A Guid name keeps files from different tests apart.
            var arquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(arquivo, linhas);
            return arquivo;
        }

        /// <summary>As três contas da tabela da Receita (a primeira linha com os nomes das colunas) são gravadas no plano da ECD e voltam da tabela.</summary>
        [Fact]
        public void PlanoReferencialDoArquivoDaReceitaGravaAsContas()
        {
            // The first line holds the column names. Dates are ddMMyyyy and DT_FIM may be empty,
            // as in the first two accounts.
            var arquivo = Arquivo("CODIGO|DESCRICAO|DT_INI|DT_FIM|ORDEM|TIPO|COD_SUP|NIVEL|NATUREZA",
                "1|ATIVO|01012014||1|S||1|01",
                "1.01|ATIVO CIRCULANTE|01012014||2|S|1|2|01",
                "1.01.01.01.01|Caixa|01012014|31122023|3|A|1.01|3|01");

            var saida = Executar("ECD - plano de contas referencial (arquivo da Receita)", arquivo);

            Assert.StartsWith("3 conta(s)", saida);
            var caixa = DBTaxOne.GetByKey<PlanoContasReferencial>("1.01.01.01.01");
            // 01012014 and 31122023 are read as 1 Jan 2014 and 31 Dec 2023.
            Assert.Equal(("Caixa", "A", new DateTime(2014, 1, 1), new DateTime(2023, 12, 31)), (caixa.CtaDescRef, caixa.Tipo, caixa.DataValidadeInicio, caixa.DataValidadeFim));
        }

        /// <summary>O plano do FCont, sem a linha dos nomes e com remove, fica só com as contas do arquivo, na sua tabela; o plano da ECD não muda.</summary>
        [Fact]
        public void PlanoReferencialDoFContTrocaAsContasDaSuaTabela()
        {
            var proxy = new PlanoReferencialProxy(PlanoContaEnum.SpedFcont);
            // The first load has no remove, so ANTIGA is in the FCont table before the reload. The
            // ECD count is taken now to show the reload does not touch it.
            proxy.AddByFile(Arquivo("9|ANTIGA|01012010||1|S||1|01"), false);
            var ecd = DBTaxOne.GetAll<PlanoContasReferencial>().Count;

            // With remove true, ANTIGA goes and only the two accounts of this file stay.
            proxy.AddByFile(Arquivo("1|ATIVO|01012010||1|S||1|01", "2|PASSIVO|01012010||2|S||1|02"), true);

            var contas = proxy.GetAll();
            Assert.Equal(new[] { "1 ATIVO", "2 PASSIVO" }, contas.Select(c => $"{c.CtaCodRef} {c.CtaDescRef}").OrderBy(c => c));
            Assert.All(contas, c => Assert.Equal(PlanoContasReferencialFCont.Definition.TableName, c.TableName));
            Assert.Equal(ecd, DBTaxOne.GetAll<PlanoContasReferencial>().Count);
        }

        /// <summary>O banco do BankPlus (stubs/BankPlus.sql) com uma empresa e os boletos dados (Id, nota, estado).</summary>
        private void BankPlus(params (int Id, int Nota, int Estado)[] boletos)
        {
            // Climbs from the output folder through its parents until it finds stubs/BankPlus.sql.
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(pasta.FullName, "stubs", "BankPlus.sql"))) pasta = pasta.Parent;
            // The schema is dropped first so only the boletos of this test exist. Each boleto
            // belongs to company 1 with document type 13.
            _programa.Sql("DROP SCHEMA IF EXISTS \"IntegrationBank\" CASCADE;" + File.ReadAllText(Path.Combine(pasta.FullName, "stubs", "BankPlus.sql")) +
                @"INSERT INTO ""IntegrationBank"".""IV_IB_CompanyLocal"" VALUES (1, 'SBODEMOBR');" +
                string.Concat(boletos.Select(b => $@"INSERT INTO ""IntegrationBank"".""IV_IB_BillOfExchange"" VALUES ({b.Id}, 1, {b.Nota}, 13, {b.Estado});")));
        }

        /// <summary>
        /// Points entity 7 at SBODEMOBR, replaces its emission parameters, and leaves OINV with
        /// just the cancelled invoice, whose access key the messages quote.
        /// </summary>
        private void NotaCancelada(int docEntry, bool bloquear, bool alterar) => _programa.Sql($@"
UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR' WHERE ""ID"" = 7;
DELETE FROM ""SBO_TaxOne"".""ParametrosDeEmissaoNacional"";
INSERT INTO ""SBO_TaxOne"".""ParametrosDeEmissaoNacional"" (""EntityId"", ""ValidarBoletosBankPlus"", ""BloquearCancelamentoBank"", ""AlterarStatusBoletoBank"") VALUES (7, 1, {(bloquear ? 1 : 0)}, {(alterar ? 1 : 0)});
DELETE FROM ""SBODEMOBR"".""OINV"";
INSERT INTO ""SBODEMOBR"".""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""U_ChaveAcesso"") VALUES ({docEntry}, '13', 'Y', '2024-01-10', '26240111222333000181550010000000011000000017');");

        /// <summary>Na nota cancelada, o boleto gerado é cancelado (5) e o que está no banco (confirmado) passa a aguardar o cancelamento (12), com o histórico.</summary>
        [Fact]
        public void BoletosDaNotaCanceladaMudamDeEstadoNoBankPlus()
        {
            // Boleto 501 (state 1) becomes 5 and 502 (state 3) becomes 12. 503 belongs to note 41,
            // which is not cancelled, so it stays out of the output.
            BankPlus((501, 40, 1), (502, 40, 3), (503, 41, 1));
            // No blocking and with state change, so the boletos of note 40 are changed.
            NotaCancelada(40, false, true);

            var saida = Executar("Boletos do BankPlus - estado dos boletos das notas canceladas", "");

            Assert.Equal("nota 40: boleto 501, estado 5" + Environment.NewLine + "nota 40: boleto 502, estado 12", saida);
        }

        /// <summary>Os bancos dos sistemas externos (stubs/SistemasExternos.sql, as tabelas do Skill na empresa) com o Process vazio, e o SQL dado.</summary>
        private void SistemasExternos(string sql)
        {
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(pasta.FullName, "stubs", "SistemasExternos.sql"))) pasta = pasta.Parent;
            // search_path makes the stub script create the Skill tables in the company schema.
            // Process is emptied so only this run's rows count.
            _programa.Sql("SET search_path TO \"SBODEMOBR\";" + File.ReadAllText(Path.Combine(pasta.FullName, "stubs", "SistemasExternos.sql")) +
                @"DELETE FROM ""DBInvOne"".""Process""; UPDATE ""SBO_TaxOne"".""Entidade"" SET ""CompanyDb"" = 'SBODEMOBR' WHERE ""ID"" = 7;" + sql);
        }

        /// <summary>
        /// As duas NF-e autorizadas do Skill (a última transmissão de cada documento) vão para o Process com o tipo do documento; a rejeitada fica.
        /// A DI da nota de entrada vai para o Importer e a inutilização (102), com a série e o número da nota do SAP, para o DisablingProcess;
        /// rodada de novo, não repete as DIs já gravadas, a do DocEntry de seis algarismos também.
        /// </summary>
        [Fact]
        public void SkillGravaAsChavesDasNotasAutorizadas()
        {
            // Document 40 has two transmissions and only the last, row '2' with status 100,
            // counts. 42 (204) is rejected, and 43 (102) is the disabling with no key.
            SistemasExternos(@"DELETE FROM ""@SKL25NFE""; INSERT INTO ""@SKL25NFE"" VALUES
                ('1', 40, 'NS', '2024-01-10', '26240111222333000181550010000000401000000401', 1, 204, '9'),
                ('2', 40, 'NS', '2024-01-10', '26240111222333000181550010000000401000000402', 3, 100, '10'),
                ('3', 41, 'NE', '2024-01-11', '26240111222333000181550010000000411000000411', 3, 100, '10'),
                ('4', 42, 'NS', '2024-01-12', '26240111222333000181550010000000421000000421', 2, 204, '11'),
                ('5', 43, 'NS', '2024-01-13', NULL, 3, 102, NULL);
                DELETE FROM ""@SKL25IMPOT""; INSERT INTO ""@SKL25IMPOT"" VALUES ('NE', '1841', 0, '2401234567', '2024-01-05', 'SUAPE', 'PE', '2024-01-08', 'EXP1'),
                    ('NE', '18123456', 0, '2409876543', '2024-01-05', 'SUAPE', 'PE', '2024-01-08', 'EXP1');
                DELETE FROM ""DBInvOne"".""Importer""; DELETE FROM ""DBInvOne"".""DisablingProcess""; DELETE FROM ""OINV"";
                INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""DocDate"", ""SeqCode"", ""Serial"", ""SeriesStr"", ""U_Justfi"") VALUES (43, '13', '2024-01-13', 55, 43, '1', 'Falha na emissão');");

            var saida = Executar("Sistemas externos: Skill", "");

            // NS documents come out as type 13 and the NE as 18. The entry-note import finds
            // nothing, since the only NE key goes in as an NF-e.
            Assert.Equal(new[] { "SKILL Fiscal", "Importação de Chaves da NFe: 2 registro(s)", "Importação de Dados de Importação: 2 registro(s)",
                "Importação de Chaves da Nota Fiscal de Entrada: 0 registro(s)", "Importação de Inutilização da Skill: 1 registro(s)",
                "nota 13/40: chave 26240111222333000181550010000000401000000402", "nota 18/41: chave 26240111222333000181550010000000411000000411" },
                saida.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // The Importer row of '1841' is DocEntry 41 with DocNum 2401234567. The disabling
            // takes model 55, year 2024, series '1', number 43 and the reason from the OINV row of
            // document 43.
            Assert.Equal(("41 0 2401234567", "55 2024 1 43 Falha na emissão"), (Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(@"SELECT ""DocEntry"" || ' ' || ""LineNum"" || ' ' || ""DocNum"" FROM ""DBInvOne"".""Importer"" WHERE ""DocEntry"" = '41'"),
                Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(@"SELECT ""ModelId"" || ' ' || ""Year"" || ' ' || ""SerieStr"" || ' ' || ""SerialFrom"" || ' ' || ""Reason"" FROM ""DBInvOne"".""DisablingProcess""")));
            // A second run must not insert the two DIs again, the six-digit DocEntry included, so
            // Importer stays at 2.
            Executar("Sistemas externos: Skill", "");
            Assert.Equal(2, Obberel.DI.Connection.Instance.SqlExecuteScalar<int>(@"SELECT COUNT(*) FROM ""DBInvOne"".""Importer"""));
        }

        /// <summary>As NF-e autorizadas do AGL/Tax4All com o CNPJ da entidade vão para o Process pela Sp_IntegraChavesAgl; a denegada e a de outro CNPJ ficam.</summary>
        [Fact]
        public void AglGravaAsChavesDasNotasAutorizadasDaEntidade()
        {
            // Only the entity's CNPJ with status 100 or 150 goes in. 52 (302) and 53 (other CNPJ)
            // are left out.
            SistemasExternos(@"DELETE FROM ""SBO_Tax4All"".""NFe""; INSERT INTO ""SBO_Tax4All"".""NFe"" VALUES
                ('11222333000181', '13', 50, '2024-01-15', '26240111222333000181550010000000501000000501', 100),
                ('11222333000181', '14', 51, '2024-01-16', '26240111222333000181550010000000511000000511', 150),
                ('11222333000181', '13', 52, '2024-01-17', '26240111222333000181550010000000521000000521', 302),
                ('99888777000100', '13', 53, '2024-01-17', '26240199888777000100550010000000531000000531', 100);");

            var saida = Executar("Sistemas externos: AGL/Tax4All", "");

            Assert.Equal(new[] { "AGL/Tax4All", "Importação de Chaves da NFe: executada",
                "nota 13/50: chave 26240111222333000181550010000000501000000501", "nota 14/51: chave 26240111222333000181550010000000511000000511" },
                saida.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        /// <summary>Com o bloqueio do cancelamento, o boleto já remetido ao banco impede a validação e nenhum boleto muda.</summary>
        [Fact]
        public void BoletoRemetidoBloqueiaOCancelamento()
        {
            // 602 in state 2 is the one already sent to the bank.
            BankPlus((601, 50, 1), (602, 50, 2));
            // Blocking is on, so the validation fails and no boleto is changed.
            NotaCancelada(50, true, true);

            var erro = Assert.ThrowsAny<Exception>(() => Executar("Boletos do BankPlus - estado dos boletos das notas canceladas", ""));

            Assert.Contains("remessa ou confirmado", erro.Message);
            // The message carries the access key of the cancelled note set in NotaCancelada.
            Assert.Contains("26240111222333000181550010000000011000000017", erro.Message);
        }
    }
}
