/*
 * Tests for the database upgrade and persistence helpers: table create and alter commands,
 * stored-procedure scripts, repository mapping, missing initial rows, and transaction rollback
 * against a real PostgreSQL server. `NoServidor` switches the dialect on the shared connection
 * singleton for the length of one action and restores it even when the action throws. The
 * procedure tests rely on the `spTeste` scripts held in the test assembly.
 */
using System;
using System.Linq;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.DI.DECRED.Infra;
using GaldeZa.DI.Nfse;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class ObberelDbTests
    {
        /// <summary>
        /// The `finally` block puts back the previous parameter even when an assertion inside the
        /// action fails, so later tests in the collection still see the original connection.
        /// </summary>
        private static void NoServidor(DbServerType tipo, Action acao)
        {
            var anterior = Connection.Instance.ConnectionParameter;
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = tipo, Database = "SBO_TaxOne" };
            try { acao(); }
            finally { Connection.Instance.ConnectionParameter = anterior; }
        }

        [Theory]
        [InlineData(DbServerType.SqlServer2008, "CREATE TABLE")]
        [InlineData(DbServerType.Hana, "CREATE COLUMN TABLE")]
        public void A_atualizacao_do_banco_cria_a_tabela_que_falta_e_acrescenta_so_os_campos_que_faltam(DbServerType tipo, string criacao)
        {
            NoServidor(tipo, () =>
            {
                var tabela = new MVF5 { DBName = "SBO_TaxOne" };

                // Passing `false` with a predicate that finds no columns yields a single CREATE
                // statement for the whole table.
                var criar = DataBaseAdapter.GetTableCommands(tabela, false, c => false).Single().Item1;
                Assert.StartsWith(criacao, criar);
                Assert.Contains("MVF5", criar);
                Assert.Contains("Computador", criar);

                // When the table exists and the predicate finds every column except `TaxSum`, the
                // result is one ALTER statement that adds only that column.
                var alterar = DataBaseAdapter.GetTableCommands(tabela, true, c => c != MVF5.FieldsName.TaxSum).Single().Item1;
                Assert.StartsWith("ALTER TABLE", alterar);
                Assert.Contains("TaxSum", alterar);
                Assert.DoesNotContain("Computador", alterar);

                // When every column already exists, no command is produced at all.
                Assert.Empty(DataBaseAdapter.GetTableCommands(tabela, true, c => true));
            });
        }

        /// <summary>
        /// The script named `spTeste` is looked up in this test assembly; with `OnlyCreate` set, a
        /// procedure that already exists is left as it is.
        /// </summary>
        private static StoredProcedure Procedure(bool onlyCreate = false) =>
            new StoredProcedure("sp_Teste", "spTeste") { Assembly = typeof(ObberelDbTests).Assembly, OnlyCreate = onlyCreate };

        [Fact]
        public void A_procedure_nova_do_SqlServer_e_criada_pelo_script_partido_nas_linhas_GO()
        {
            var comandos = Procedure().GetCreateCommands(null, isHana: false);

            // The SQL Server script is split on its GO lines into two commands, the CREATE and the
            // GRANT.
            Assert.Equal(2, comandos.Count);
            Assert.StartsWith("CREATE PROCEDURE sp_Teste", comandos[0]);
            Assert.Equal("GRANT EXECUTE ON sp_Teste TO public", comandos[1]);
        }

        [Fact]
        public void A_procedure_do_Hana_e_criada_pelo_script_Hana_inteiro()
        {
            // For Hana the whole script is one command, ending at its final `END;`.
            var comandos = Procedure().GetCreateCommands(null, isHana: true);

            Assert.Single(comandos);
            Assert.StartsWith("CREATE PROCEDURE \"sp_Teste\" (IN Entidade INT)", comandos[0]);
            Assert.EndsWith("END;", comandos[0]);
        }

        [Fact]
        public void A_procedure_que_ja_existe_e_trocada_a_nao_ser_a_que_so_se_cria()
        {
            // When a drop statement is given for an existing procedure, it comes first, so the old
            // procedure is removed before the new one is created.
            Assert.Equal("DROP PROCEDURE sp_Teste", Procedure().GetCreateCommands("DROP PROCEDURE sp_Teste", false).First());
            // With `OnlyCreate`, an existing procedure produces no commands, while a missing one
            // still gets both commands.
            Assert.Empty(Procedure(onlyCreate: true).GetCreateCommands("DROP PROCEDURE sp_Teste", false));
            Assert.Equal(2, Procedure(onlyCreate: true).GetCreateCommands(null, false).Count);
        }

        [Fact]
        public void Procedure_sem_script_da_erro_com_o_nome_do_script()
        {
            // With no assembly set the script cannot be found, and the error names the expected
            // file `spOutra.sql`.
            var erro = Assert.Throws<Exception>(() => new StoredProcedure("sp_Outra", "spOutra").GetCreateCommands(null, false));

            Assert.Contains("spOutra.sql", erro.Message);
        }

        [Fact]
        public void O_repositorio_mapeia_a_tabela_do_registro_sem_os_campos_do_framework()
        {
            var mapeamento = new DecredRegistroR02Servico(new ControleDeTransacao(), new EmpresaDoSapConectada("SBODEMOBR")).CrieMapeamento();

            var registro = mapeamento.GetEntityDescriptor(typeof(DecredRegistroR02));

            Assert.Equal("DecredRegistroR02", registro.Name.Name);
            Assert.Contains(registro.Columns, c => c.MemberName == "ID" && c.ColumnName == "Id" && c.IsPrimaryKey && c.IsIdentity);
            // The framework members `StateRecord`, `Collumns` and `DBName` stay out of the column
            // mapping.
            Assert.DoesNotContain(registro.Columns, c => c.MemberName == "StateRecord" || c.MemberName == "Collumns" || c.MemberName == "DBName");
        }

        [Fact]
        public void A_atualizacao_do_banco_acrescenta_so_as_linhas_iniciais_que_faltam_com_a_tabela_de_cada_tipo_de_documento()
        {
            // Ids 13 and 14 already exist, so only 15, 19 and 20 are missing, each with its table
            // suffix.
            var faltam = DataBaseAdapter.GetMissingInicialValues(new DocObjTypeNfse(), new object[] { 13, 14 }).Cast<DocObjTypeNfse>().ToList();

            Assert.Equal(new[] { 15, 19, 20 }, faltam.Select(c => c.Id));
            Assert.Equal(new[] { "DLN", "RPC", "PDN" }, faltam.Select(c => c.TblSuffix));
            // Nothing exists here, so all five initial rows are returned: the two existing ids
            // plus the three missing ones.
            Assert.Equal(5, DataBaseAdapter.GetMissingInicialValues(new DocObjTypeNfse(), new object[0]).Count);
        }

        /// <summary>Dentro de um GetTrans sem transação, o nível que pede a transação e não se completa desfaz o que gravou.</summary>
        [Fact]
        public void O_nivel_com_transacao_dentro_de_um_sem_transacao_desfaz_o_que_gravou()
        {
            var anterior = Connection.Instance.ConnectionParameter;
            try
            {
                using (var servidor = new PostgresDeTeste())
                {
                    servidor.Sql(@"CREATE SCHEMA ""SBO_TaxOne""; CREATE TABLE ""SBO_TaxOne"".""Valores"" (""Valor"" INT);");
                    // The Hana dialect is pointed at the server started by `PostgresDeTeste`, so
                    // its quoted `"SBO_TaxOne"` identifiers match the schema created just above.
                    Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.Hana, Server = servidor.Servidor(), DBUser = PostgresDeTeste.Usuario, DBPassword = PostgresDeTeste.Senha, Database = "SBO_TaxOne" };

                    // The outer level opens no transaction; the inner level asks for one and is
                    // disposed without being completed, so its INSERT must be undone.
                    using (TransManager.GetTrans("default", false))
                    using (TransManager.GetTrans())
                        Connection.Instance.SqlServerExecute(@"INSERT INTO ""SBO_TaxOne"".""Valores"" VALUES (1)");

                    // A count of 0 shows the row was rolled back.
                    Assert.Equal(0, Connection.Instance.SqlExecuteScalar<int>(@"SELECT COUNT(*) FROM ""SBO_TaxOne"".""Valores"""));
                }
            }
            finally
            {
                // The parameter is restored here, outside the `using`, so it is put back even when
                // creating the server or the schema fails.
                Connection.Instance.ConnectionParameter = anterior;
            }
        }
    }
}
