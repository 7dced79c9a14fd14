/*
 * Unit tests for the Obberel data layer that read SQL text and parameters produced by
 * `SqlDialectFactory.Generator` for the SQL Server 2008 and Hana dialects, and check record state,
 * field conversions and initial domain values, all without opening a database. Each test first
 * selects a dialect by replacing `Connection.Instance.ConnectionParameter` through `Servidor`,
 * because the generator and the dialect follow that shared singleton. The original parameter is
 * captured when the test instance is built and put back in `Dispose`, so the next test starts from
 * the same connection. Generated SQL is compared only after `Sql` collapses its whitespace.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using GaldeZa.DI.DES.DESRecifePE.Dominio;
using GaldeZa.DI.Impostos.Contabilizacao.Dominio;
using GaldeZa.DI.ProcessosReferenciado;
using Obberel.DI;
using Obberel.DI.SqlDialects;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one at a time, which keeps tests from overwriting
    /// the shared `Connection.Instance.ConnectionParameter` while another test is reading it.
    /// </summary>
    [Collection("Connection")]
    public class ObberelDITests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and calls `Dispose` after it, so this value is
        /// the parameter as it was before that one test ran.
        /// </summary>
        private readonly ConnectionParameter m_Anterior = Connection.Instance.ConnectionParameter;

        public void Dispose() => Connection.Instance.ConnectionParameter = m_Anterior;

        /// <summary>
        /// Only the server type and the database are set, and the test asserts those two values
        /// show up in the generated SQL: the `SBO_TaxOne` database turns into `[SBO_TaxOne].[dbo].`
        /// on SQL Server and `"SBO_TaxOne".` on Hana.
        /// </summary>
        private static void Servidor(DbServerType tipo) =>
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = tipo, Database = "SBO_TaxOne" };

        /// <summary>
        /// Any run of whitespace, line breaks included, becomes a single space, so the expected
        /// strings depend only on token order and spacing inside tokens, not on how the generator
        /// breaks or indents lines.
        /// </summary>
        private static string Sql(string sql) => Regex.Replace(sql, @"\s+", " ").Trim();

        /// <summary>Cupons das escriturações da DES Recife de uma entidade.</summary>
        private static TableQuery CuponsDaEntidade()
        {
            var cupom = new DESRecifeDetalheCupom();
            var escrituracao = new DESRecifeEscrituracao();
            // `T0` is the alias that every column of the cupom table takes in the SELECT, WHERE
            // and ORDER BY clauses.
            var query = new TableQuery(cupom, false, "T0");
            query.Fields.Add(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.Id]);
            query.Fields.Add(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.NumeroDoRPS]);
            var join = new TableQuery(escrituracao, false, "T1");
            // Setting `Value1Column` to another column's parameter compares column to column,
            // which renders as `[T0].[DESRecifeEscrituracaoId] = [T1].[Id]` and adds no query
            // parameter.
            var on = new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.DESRecifeEscrituracaoId]) { Value1Column = new QueryParam(escrituracao.Collumns[DESRecifeEscrituracao.FieldsName.Id]) };
            query.Joins.Add(new Join(join, new WhereCollection(on)));
            query.Where.Add(new QueryParam(escrituracao.Collumns[DESRecifeEscrituracao.FieldsName.EntidadeId], eCondition.Equal, 7));
            // An `In` condition given an array turns into one parameter per element, e.g. `{ 1, 2
            // }` becomes `@TipoDoRPS_0,@TipoDoRPS_1` on SQL Server and `(?,?)` on Hana.
            query.Where.Add(new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.TipoDoRPS], eCondition.In, new[] { 1, 2 }));
            query.OrderBy.Add(new OrderBy(new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.Id]), eOrder.Desc));
            return query;
        }

        private static CenarioContabilizacaoAjuste AjusteLido()
        {
            var tabela = new DataTable();
            tabela.Columns.Add("Id", typeof(int));
            tabela.Columns.Add("CenarioContabilizacaoLinhaId", typeof(int));
            tabela.Columns.Add("CodigoAjuste", typeof(string));
            tabela.Columns.Add("DescricaoAjuste", typeof(string));
            // `DescricaoAjuste` is read as `DBNull`, which lets the state and update tests see
            // what a null column turns into once loaded.
            tabela.Rows.Add(5, 3, "SP01", DBNull.Value);
            // Records filled from data rows come back in the `Unchanged` state, unlike new
            // instances, which start in `eAdd`.
            return new CenarioContabilizacaoAjuste().FillCollection<CenarioContabilizacaoAjuste>(tabela.Rows).Single();
        }

        [Fact]
        public void Select_com_join_where_e_ordem_no_SqlServer_usa_parametros_nomeados()
        {
            Servidor(DbServerType.SqlServer2008);
            var comando = SqlDialectFactory.Generator.GetSelectStatment(CuponsDaEntidade());

            Assert.Equal("SELECT [T0].[Id] , [T0].[NumeroDoRPS] " +
                         "FROM [SBO_TaxOne].[dbo].[DESRecifeDetalheCupom] T0 INNER JOIN [SBO_TaxOne].[dbo].[DESRecifeEscrituracao] T1 " +
                         "ON [T0].[DESRecifeEscrituracaoId] = [T1].[Id] " +
                         "WHERE ( [T1].[EntidadeId] = @EntidadeId AND [T0].[TipoDoRPS] IN (@TipoDoRPS_0,@TipoDoRPS_1) ) " +
                         "ORDER BY [T0].[Id] DESC", Sql(comando.Item1));
            // Named parameters take the column name, so their order matters only for reading; here
            // it follows the WHERE clause: 7, then 1 and 2.
            Assert.Equal(new[] { "EntidadeId=7", "TipoDoRPS_0=1", "TipoDoRPS_1=2" }, comando.Item2.Select(p => p.Name + "=" + p.Value));
        }

        [Fact]
        public void Select_com_join_where_e_ordem_no_Hana_usa_parametros_posicionais()
        {
            Servidor(DbServerType.Hana);
            var query = CuponsDaEntidade();
            // `Top` on Hana is written as a trailing `LIMIT 10` after the ORDER BY clause.
            query.Top = 10;
            var comando = SqlDialectFactory.Generator.GetSelectStatment(query);

            Assert.Equal("SELECT \"T0\".\"Id\" , \"T0\".\"NumeroDoRPS\" " +
                         "FROM \"SBO_TaxOne\".\"DESRecifeDetalheCupom\" T0 INNER JOIN \"SBO_TaxOne\".\"DESRecifeEscrituracao\" T1 " +
                         "ON \"T0\".\"DESRecifeEscrituracaoId\" =\"T1\".\"Id\" " +
                         "WHERE ( \"T1\".\"EntidadeId\" =? AND \"T0\".\"TipoDoRPS\" In (?,?) ) " +
                         "ORDER BY \"T0\".\"Id\" DESC LIMIT 10", Sql(comando.Item1));
            // With positional `?` markers the values must follow their order in the text, so 7 for
            // `EntidadeId` comes before the two `In` values.
            Assert.Equal(new object[] { 7, 1, 2 }, comando.Item2.Select(p => p.Value));
        }

        [Theory]
        [InlineData(DbServerType.SqlServer2008, "WHERE ( [T0].[DataDeEmissaoDoRPS] BETWEEN @DataDeEmissaoDoRPS1 AND @DataDeEmissaoDoRPS2 AND [T0].[SerieDoRPS] LIKE @SerieDoRPS AND [T0].[StatusDoRPS] IS NULL )")]
        [InlineData(DbServerType.Hana, "WHERE ( \"T0\".\"DataDeEmissaoDoRPS\" Between ? AND ? AND \"T0\".\"SerieDoRPS\" Like ? AND \"T0\".\"StatusDoRPS\" Is Null )")]
        public void Periodo_inicio_de_texto_e_campo_vazio_viram_between_like_e_is_null(DbServerType servidor, string where)
        {
            Servidor(servidor);
            var cupom = new DESRecifeDetalheCupom();
            var query = new TableQuery(cupom, false, "T0");
            // The constructor that takes two values builds a BETWEEN, and on SQL Server its
            // parameters get the suffixes `1` and `2`.
            query.Where.Add(new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.DataDeEmissaoDoRPS], new DateTime(2024, 1, 1), new DateTime(2024, 1, 31)));
            // `ecLikeStart` appends `%` to the value, so "A" is sent as "A%" and the column must
            // start with A.
            query.Where.Add(new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.SerieDoRPS], eCondition.ecLikeStart, "A"));
            // `IsNull` adds no parameter, which is why only three values are expected below.
            query.Where.Add(new QueryParam(cupom.Collumns[DESRecifeDetalheCupom.FieldsName.StatusDoRPS], eCondition.IsNull));

            var comando = SqlDialectFactory.Generator.GetSelectStatment(query);

            Assert.EndsWith(where, Sql(comando.Item1));
            Assert.Equal(new object[] { new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), "A%" }, comando.Item2.Select(p => p.Value));
        }

        [Fact]
        public void Insert_deixa_de_fora_a_identidade_e_os_campos_sem_valor()
        {
            // `Id` and `DescricaoAjuste` are never set, so the INSERT holds only the two assigned
            // columns; the identity column stays out even when it has a value.
            var ajuste = new CenarioContabilizacaoAjuste { CenarioContabilizacaoLinhaId = 3, CodigoAjuste = "SP01" };

            Servidor(DbServerType.SqlServer2008);
            var sqlServer = SqlDialectFactory.Generator.GetInsertCommand(ajuste);
            Assert.Equal("INSERT INTO [SBO_TaxOne].[dbo].[CenarioContabilizacaoAjuste] ( [CenarioContabilizacaoLinhaId] , [CodigoAjuste] ) VALUES ( @CenarioContabilizacaoLinhaId , @CodigoAjuste )", Sql(sqlServer.Item1));
            // The parameter values follow the column list of the INSERT.
            Assert.Equal(new object[] { 3, "SP01" }, sqlServer.Item2.Select(p => p.Value));

            Servidor(DbServerType.Hana);
            var hana = SqlDialectFactory.Generator.GetInsertCommand(ajuste);
            Assert.Equal("INSERT INTO \"SBO_TaxOne\".\"CenarioContabilizacaoAjuste\" ( \"CenarioContabilizacaoLinhaId\" , \"CodigoAjuste\" ) VALUES ( ? , ? )", Sql(hana.Item1));
            Assert.Equal(new object[] { 3, "SP01" }, hana.Item2.Select(p => p.Value));
        }

        [Fact]
        public void Registro_sem_valores_ou_tabela_sem_chave_nao_geram_comando()
        {
            Servidor(DbServerType.SqlServer2008);
            // A record with no assigned values produces no INSERT; the generator throws instead,
            // and its message names the table.
            var vazio = Assert.Throws<Exception>(() => SqlDialectFactory.Generator.GetInsertCommand(new CenarioContabilizacaoAjuste()));
            Assert.Contains("CenarioContabilizacaoAjuste", vazio.Message);

            // This adapter declares no key field, so a DELETE has no column to filter on and the
            // generator throws.
            var semChave = new TableAdapter("SemChave");
            semChave.AddField(new TableAdapterField("Valor", null, DbType.Decimal) { Value = 1m });
            Assert.Throws<Exception>(() => SqlDialectFactory.Generator.GetDeleteCommand(semChave));
        }

        [Fact]
        public void Update_grava_os_campos_e_filtra_pela_chave()
        {
            var ajuste = AjusteLido();
            ajuste.CodigoAjuste = "SP09";

            Servidor(DbServerType.SqlServer2008);
            var sqlServer = SqlDialectFactory.Generator.GetUpdateCommand(ajuste);
            // The UPDATE writes every non-key column, `DescricaoAjuste` included, and filters by
            // `Id`.
            Assert.Equal("UPDATE [SBO_TaxOne].[dbo].[CenarioContabilizacaoAjuste] SET [CenarioContabilizacaoLinhaId] = @CenarioContabilizacaoLinhaId , [CodigoAjuste] = @CodigoAjuste , [DescricaoAjuste] = @DescricaoAjuste WHERE ( [Id] = @Id)", Sql(sqlServer.Item1));
            // The key value comes after the SET values: 3, "SP09", null description, then Id 5.
            Assert.Equal(new object[] { 3, "SP09", DBNull.Value, 5 }, sqlServer.Item2.Select(p => p.Value));

            Servidor(DbServerType.Hana);
            var hana = SqlDialectFactory.Generator.GetUpdateCommand(ajuste);
            Assert.Equal("Update \"SBO_TaxOne\".\"CenarioContabilizacaoAjuste\" SET \"CenarioContabilizacaoLinhaId\" = ? , \"CodigoAjuste\" = ? , \"DescricaoAjuste\" = ? WHERE ( \"Id\" = ?)", Sql(hana.Item1));
            Assert.Equal(new object[] { 3, "SP09", DBNull.Value, 5 }, hana.Item2.Select(p => p.Value));
        }

        [Fact]
        public void Criacao_da_tabela_traz_tipos_tamanhos_identidade_e_chave()
        {
            var ajuste = new CenarioContabilizacaoAjuste();

            Servidor(DbServerType.SqlServer2008);
            // On SQL Server the identity becomes `INT IDENTITY(1,1) NOT NULL` and the key a named
            // `PK_` constraint; the lengths 10 and 255 come from the field definitions.
            Assert.Equal("CREATE TABLE [SBO_TaxOne].[dbo].[CenarioContabilizacaoAjuste] ([Id] INT IDENTITY(1,1) NOT NULL, [CenarioContabilizacaoLinhaId] INT NULL, " +
                         "[CodigoAjuste] NVARCHAR(10) NULL, [DescricaoAjuste] NVARCHAR(255) NULL, CONSTRAINT [PK_CenarioContabilizacaoAjuste] PRIMARY KEY ([Id]))",
                Sql(SqlDialectFactory.Generator.GetCreateCommand(ajuste).Item1));

            Servidor(DbServerType.Hana);
            // On Hana the table is a column table, the identity is `GENERATED BY DEFAULT AS
            // IDENTITY` and the primary key has no constraint name.
            Assert.Equal("CREATE COLUMN TABLE \"SBO_TaxOne\".\"CenarioContabilizacaoAjuste\" (\"Id\" int GENERATED BY DEFAULT AS IDENTITY,\"CenarioContabilizacaoLinhaId\" int ," +
                         "\"CodigoAjuste\" NVARCHAR (10) ,\"DescricaoAjuste\" NVARCHAR (255) , PRIMARY KEY (\"Id\"))",
                Sql(SqlDialectFactory.Generator.GetCreateCommand(ajuste).Item1));
        }

        [Fact]
        public void Conexao_do_SqlServer_vai_ao_banco_do_produto_com_o_usuario_e_a_senha_dados()
        {
            Connection.Instance.ConnectionParameter = new ConnectionParameter
            {
                DbServerType = DbServerType.SqlServer2008, Server = "localhost", DBUser = "sa", DBPassword = "s3nh@;x=1", Database = "SBO_TaxOne"
            };
            Assert.False(Connection.Instance.IsHana);

            using (var conexao = SqlDialectFactory.Dialect.GetDbConnection(Connection.Instance.ConnectionParameter))
            {
                var lida = new System.Data.SqlClient.SqlConnectionStringBuilder(Assert.IsType<System.Data.SqlClient.SqlConnection>(conexao).ConnectionString);
                // Reading the connection string back with `SqlConnectionStringBuilder` gives the
                // original password, semicolon and equals sign included, which can only happen if
                // those characters were quoted when the string was built.
                Assert.Equal(new[] { "localhost", "sa", "s3nh@;x=1", "SBO_TaxOne" }, new[] { lida.DataSource, lida.UserID, lida.Password, lida.InitialCatalog });
            }
        }

        [Fact]
        public void Registro_lido_passa_a_alterado_so_quando_um_valor_muda()
        {
            // A newly built record is in the `eAdd` state before any value is set.
            Assert.Equal(eState.eAdd, new CenarioContabilizacaoAjuste().StateRecord);

            var ajuste = AjusteLido();
            Assert.Equal(eState.Unchanged, ajuste.StateRecord);
            Assert.Equal(5, ajuste.Id);
            Assert.Equal("SP01", ajuste.CodigoAjuste);
            // The `DBNull` description loaded by `AjusteLido` is returned as an empty string.
            Assert.Equal("", ajuste.DescricaoAjuste);

            ajuste.CodigoAjuste = "SP01";
            // Assigning a value equal to the loaded one moves the state to `eDatabase`, not
            // `Modified`.
            Assert.Equal(eState.eDatabase, ajuste.StateRecord);

            ajuste.DescricaoAjuste = "Estorno de crédito";
            // Only a value that really differs moves the state to `Modified`.
            Assert.Equal(eState.Modified, ajuste.StateRecord);

            var copia = new CenarioContabilizacaoAjuste();
            copia.CopyBy(ajuste);
            // `CopyBy` copies every column value, the key `Id` of 5 included.
            Assert.Equal(new object[] { 5, 3, "SP01", "Estorno de crédito" }, copia.Collumns.Select(c => c.Value));
            // The copy still keeps the `eAdd` state of a new instance.
            Assert.Equal(eState.eAdd, copia.StateRecord);
        }

        [Fact]
        public void Tabela_de_dominio_traz_os_valores_iniciais_com_o_enumerado()
        {
            var valores = new AcaoJudicial().GetInicialValues().Cast<AcaoJudicial>().ToList();

            // There is one initial row per distinct enum value; `Distinct` keeps enum members that
            // share a value from being counted twice.
            Assert.Equal(Enum.GetValues(typeof(AcaoJudicialEnum)).Cast<AcaoJudicialEnum>().Distinct().Count(), valores.Count);
            Assert.Equal(AcaoJudicialEnum.Outros, valores.Last().ID);
            Assert.Equal("Outros", valores.Last().Description);
            // The `ID` column holds the enum's integer value.
            Assert.Equal((int)AcaoJudicialEnum.Outros, valores.Last().Collumns["ID"].GetInt32());
        }

        [Fact]
        public void Campo_converte_o_valor_guardado_no_tipo_pedido()
        {
            var campo = new TableAdapterField("Valor", null, DbType.Decimal);
            // A field with no value returns 0 and `DateTime.MinValue` rather than throwing.
            Assert.Equal(0m, campo.GetDecimal());
            Assert.Equal(DateTime.MinValue, campo.GetDateTime());

            // Text with a comma as the decimal separator is read as 12.50.
            campo.Value = "12,50";
            Assert.Equal(12.50m, campo.GetDecimal());
            // An enum value is read back as its integer.
            campo.Value = AcaoJudicialEnum.Outros;
            Assert.Equal((int)AcaoJudicialEnum.Outros, campo.GetInt32());
            // The text "Y" is read as true.
            campo.Value = "Y";
            Assert.True(campo.GetBoolean());
            // Assigning `DBNull` makes `IsNull` report true.
            campo.Value = DBNull.Value;
            Assert.True(campo.IsNull);
        }
    }
}
