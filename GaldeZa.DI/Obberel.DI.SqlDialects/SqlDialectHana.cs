/*
 * Builds SAP HANA SQL text and connection strings, and runs schema checks, creation and switches
 * through the shared Connection.Instance singleton. HANA schemas play the role of databases here:
 * existence checks query SCHEMAS, creation issues CREATE SCHEMA and switching sends SET SCHEMA.
 * The Database value on Connection.Instance.ConnectionParameter is shared state. For that reason,
 * CreateDbIfDosentExists first points it at the common schema, runs the check and any creation
 * there, and then leaves it on the target schema.
 */
using System;
using System.Data;
using System.Data.Common;
using Obberel.DI.Extentiosn;

namespace Obberel.DI.SqlDialects
{
    public class SqlDialectHana : ISqlDialect
    {
        // Verifica se um SCHEMA existe na query
        public string DbExistsScript(string dbName)
        {
            // Single quotes in the name are doubled so it stays inside the string literal, so
            // O'Neil becomes 'O''Neil'. A null name yields an empty literal.
            return $"SELECT COUNT(1) FROM SCHEMAS WHERE SCHEMA_NAME='{dbName?.Replace("'", "''")}'";
        }

        // Cria um SCHEMA na query do Hana
        public string CreateDb(string dbName)
        {
            // Embedded double quotes are doubled because the name is written as a quoted
            // identifier, which also keeps its exact case.
            return $"CREATE SCHEMA \"{dbName?.Replace("\"", "\"\"")}\"";
        }

        public DbServerType DataServerType => DbServerType.Hana;
        public string CommomDb { get => "SBOCOMMON"; }

        public string ReadCommitSnapshotEnabled(string dataBaseName)
        {
            // Returns a query that yields one row so callers get something runnable, while the
            // HANA check itself does nothing.
            return "SELECT 1 FROM DUMMY"; // Fake query
        }

        public IDbConnection GetDbConnection(ConnectionParameter connectionParameter = null)
        {
            // The provider is resolved by invariant name. The connection string is set only when
            // parameters are given and the factory returned a connection.
            var connection = DbProviderFactories.GetFactory("Sap.Data.Hana").CreateConnection();
            if (connectionParameter != null && connection != null)
                connection.ConnectionString = GetConnString(connectionParameter);
            return connection;
        }

        // Obtem a String de Conexão com o Banco de Dados Hana.
        public string GetConnString(ConnectionParameter param)
        {
            // The builder is used only to format the password. Removing the Password= key leaves
            // the value text the builder emits, including any quoting it adds for special
            // characters.
            var cStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            cStringBuilder.Password = param.DBPassword;
            var cString = cStringBuilder.ConnectionString;
            var cnstring = cString.Replace("Password=", "");

            /*
             * Server=<server_name>:<server_port>;
             * UserName=<username> ;
             * Password=<password> ;
             * Database=<database_name> ;
             * CS= <catalog_schema>” //For Platform 1.0
             **/

            var sqlConnectionString = $@"Server={param.Server.SubStringAteFinal("@").Replace("@", string.Empty)};" +
                                      $"UserName={param.DBUser};" +
                                      $"Password={cnstring};" +
                                      $"{(param.Server.Contains("@") ? "Database=" + param.Server.SubStringInicioAte("@").Replace("@", string.Empty) : string.Empty)}";

            return sqlConnectionString;
        }

        public void SetDefaultDatabase(string dbName)
        {
            Connection.Instance.ConnectionParameter.Database = dbName;
        }

        public void CheckIfReadCommitedSnapshotEnabled(string dbName)
        {
            // Hana isn't apply.
        }

        // Cria o SCHEMA caso ainda não exista.
        public void CreateDbIfDosentExists(string dbName)
        {
            // The check and creation run against the common schema. The default is then moved to
            // the target whether or not it was created.
            SetDefaultDatabase(CommomDb);
            if (!DbExists(dbName))
            {
                var cmd = CreateDb(dbName);
                Connection.Instance.SqlServerExecute(cmd);
            }

            SetDefaultDatabase(dbName);
        }

        public long GetLastInsertId(string dbName, string tableName, string columnName)
        {
            var dbLiteral = dbName?.Replace("'", "''");
            var tableLiteral = tableName?.Replace("'", "''");
            var columnLiteral = columnName?.Replace("'", "''");
            // The sequence is found by name matching: its name must contain the column's COLUMN_ID
            // from table_columns, and its RESET_BY_QUERY must mention the table name. All three
            // names are embedded as quote-doubled literals.
            var seqeunciaNome = Connection.Instance.SqlExecuteScalar<string>(
                $"select SEQUENCE_NAME  from sequences where SCHEMA_NAME = '{dbLiteral}' and sequence_name like '%' || (Select column_id From table_columns  Where SCHEMA_NAME = '{dbLiteral}' and TABLE_NAME = '{tableLiteral}' And Column_name = '{columnLiteral}') || '%' and RESET_BY_QUERY like '%{tableLiteral}%'",
                null);

            // A null or blank result stops here with an exception naming schema, table and column.
            if (string.IsNullOrWhiteSpace(seqeunciaNome))
                throw new Exception($"Não foi encontrado sequência para a tabela [{dbName}.{tableName}.{columnName}]");

            // Schema and sequence are quoted identifiers, so CURRVAL is read from exactly the
            // sequence found above.
            var lastId = Connection.Instance.SqlExecuteScalar<long>($"SELECT \"{dbName?.Replace("\"", "\"\"")}\".\"{seqeunciaNome.Replace("\"", "\"\"")}\".CURRVAL FROM DUMMY");
            return lastId;
        }

        public void ChangeDatabaseIfNeeded(IDbConnection dbConnection, ConnectionParameter connectionParameter = null)
        {
            connectionParameter = connectionParameter ?? Connection.Instance.ConnectionParameter;
            // The names are compared case-insensitively, and when they are equal no command is
            // sent.
            if (string.Equals(connectionParameter.Database, dbConnection.Database,
                StringComparison.InvariantCultureIgnoreCase))
                return;
            using (var cmd = dbConnection.CreateCommand())
            {
                // The schema switch is a SET SCHEMA command run on the given connection, with the
                // name's double quotes doubled.
                cmd.CommandText = "SET SCHEMA \"" + connectionParameter.Database?.Replace("\"", "\"\"") + "\"";
                cmd.ExecuteNonQuery();
            }
        }

        // Verifica se o SCHEMA existe.
        public bool DbExists(string dbName)
        {
            var query = DbExistsScript(dbName);
            // Any non-zero count means the schema exists.
            return Connection.Instance.SqlExecuteScalar<int>(query) != 0;
        }

        // Query para verificar se a tabela de versão está criada.
        public string GetAddonTableInSboQuery(string dbName)
        {
            // Counts column-store tables in the schema whose name contains Version. The schema
            // name is quote-doubled for the literal.
            var query = "Select Count(1) From M_CS_TABLES Where  SCHEMA_NAME = '" + dbName?.Replace("'", "''") +
                        "'  And Table_Name like '%Version%'";
            return query;
        }
    }
}
