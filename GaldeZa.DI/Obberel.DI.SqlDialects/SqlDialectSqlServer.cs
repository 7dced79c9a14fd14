/*
 * Builds SQL Server text and connection strings, and runs database checks, creation and switches
 * through the shared Connection.Instance singleton. The constructor accepts only the 2005 and 2008
 * server types. CreateDbIfDosentExists points the shared default database at the common database
 * for the existence check and creation, then switches it to the target. Databases created here get
 * a fixed collation, simple recovery and READ_COMMITTED_SNAPSHOT, which is the setting
 * CheckIfReadCommitedSnapshotEnabled demands.
 */
using System;
using System.Data;

namespace Obberel.DI.SqlDialects
{
    public class SqlDialectSqlServer : ISqlDialect
    {
        internal SqlDialectSqlServer(DbServerType dbServerType)
        {
            // The type is stored before validation because the check reads the property.
            DataServerType = dbServerType;
            // Any value other than SqlServer2005 or SqlServer2008 throws, so a constructed
            // instance only ever holds one of those two.
            CheckIfDbTypeIsSqlServer();
        }

        private void CheckIfDbTypeIsSqlServer()
        {
            if (DataServerType == DbServerType.SqlServer2005 || DataServerType == DbServerType.SqlServer2008)
                return;

            var message = "DbBaseServer deve ser DbServerType.SqlServer2005 " +
                          $"ou DbServerType.SqlServer2008 e o valor informado é [{DataServerType}]";
            throw new Exception(message);
        }

        /// <summary>
        /// The collation given to every database that CreateDb creates.
        /// </summary>
        private const string DEFAULT_COLLATE = "SQL_Latin1_General_CP850_CI_AS";

        public DbServerType DataServerType { get; }
        public string CommomDb { get => "SBO-COMMON"; }

        // Query a tabela Sys.Databases para verificar se o banco está criado.
        public string DbExistsScript(string dbName)
        {
            // Single quotes are doubled so the name stays inside the literal.
            return $@"SELECT COUNT(1) FROM sys.databases Where name = '{dbName?.Replace("'", "''")}'";
        }

        public string CreateDb(string dbName)
        {
            // Closing brackets are doubled so the name stays one bracketed identifier, so a]b
            // becomes [a]]b].
            var name = dbName?.Replace("]", "]]");
            // A single batch creates the database with the fixed collation, then sets simple
            // recovery, then turns on READ_COMMITTED_SNAPSHOT.
            return $@"
                    CREATE DATABASE [{name}]  COLLATE {DEFAULT_COLLATE};
                    ALTER DATABASE [{name}] SET RECOVERY SIMPLE WITH NO_WAIT;
                    ALTER DATABASE [{name}] SET READ_COMMITTED_SNAPSHOT ON;";
        }

        public string ReadCommitSnapshotEnabled(string dataBaseName)
        {
            return $@"SELECT is_read_committed_snapshot_on FROM sys.databases WHERE name= '{dataBaseName?.Replace("'", "''")}'";
        }

        public IDbConnection GetDbConnection(ConnectionParameter param = null)
        {
            var connection = new System.Data.SqlClient.SqlConnection();
            // Without parameters the connection is returned with no connection string, so the
            // caller must set one before opening.
            if (param != null) connection.ConnectionString = GetConnString(param);
            return connection;
        }

        public string GetConnString(ConnectionParameter param)
        {
            var cStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            // The builder formats the password, and stripping the Password= key leaves only the
            // value text with any quoting the builder added.
            cStringBuilder.Password = param.DBPassword;
            var cString = cStringBuilder.ConnectionString;
            var cnstring = cString.Replace("Password=", "");
            // Hosted environments connect to CompanyDb, while the fallback below uses Database as
            // Initial Catalog.
            if (param.IsHostedEnvironment)
            {
                // The trusted branch omits uid, pwd and Application Name and relies on Windows
                // authentication.
                return param.TrustedConnection ? $@"
                    server={param.Server};
                    Initial Catalog={param.CompanyDb};
                    MultipleActiveResultSets=true;Trusted_Connection=Yes;" // Quando Trusted Connection é true, seta a connectionString com trusted connection.
                : $@"server={param.Server};
                   uid={param.DBUser};
                   pwd={cnstring};
                   MultipleActiveResultSets=true;
                   Initial Catalog={param.CompanyDb};
                   Application Name = {param.ApplicationName};";
            }

            return $@"server={param.Server};
                   uid={param.DBUser};
                   pwd={cnstring};
                   MultipleActiveResultSets=true;
                   Initial Catalog={param.Database};
                   Application Name={param.ApplicationName};";
        }

        public void SetDefaultDatabase(string dbName)
        {
            Connection.Instance.ConnectionParameter.Database = dbName;
        }

        public void CheckIfReadCommitedSnapshotEnabled(string dbName)
        {
            var query = ReadCommitSnapshotEnabled(dbName);
            var value = Connection.Instance.SqlExecuteScalar<int>(query);
            // Only a value of 1 passes, and any other result throws with a message about
            // READ_COMMITTED_SNAPSHOT.
            if (value == 1) return;
            var message =
                $"O Banco de Dados está com uma configuração não apropriada, você deve alterar a configuração de transações (READ_COMMITTED_SNAPSHOT), para não haver lentidão e gerar deadlocks no SAP B1";
            throw new Exception(message);
        }

        // Cria o banco de dados caso ainda não exista.
        public void CreateDbIfDosentExists(string dbName)
        {
            // The existence check and creation run while the default points at the common
            // database.
            SetDefaultDatabase(CommomDb);
            if (!DbExists(dbName))
            {
                // Creation runs inside a TransManager scope, and Complete is reached only if the
                // batch executes without throwing.
                using (var trans = TransManager.GetTrans("default", false))
                {
                    var cmd = CreateDb(dbName);
                    Connection.Instance.SqlServerExecute(cmd);
                    trans.Complete();
                }
            }

            // The default moves to the target database whether or not it was just created.
            SetDefaultDatabase(dbName);
        }

        public long GetLastInsertId(string dbName, string tableName, string columnaName)
        {
            var table = "[" + tableName?.Replace("]", "]]") + "]";
            // With a database name the table becomes a three-part name with an empty schema part,
            // so db Acme and table OINV give [Acme]..[OINV].
            if (!string.IsNullOrEmpty(dbName)) table = "[" + dbName.Replace("]", "]]") + "].." + table;
            // The bracketed name is quote-doubled for the literal passed to IDENT_CURRENT. That
            // function reports the last identity value generated for that table in any session or
            // scope.
            return Connection.Instance.SqlExecuteScalar<long>($"Select IDENT_CURRENT('{table.Replace("'", "''")}') AS 'Identity'");
        }

        public void ChangeDatabaseIfNeeded(IDbConnection dbConnection, ConnectionParameter connectionParameter = null)
        {
            connectionParameter = connectionParameter ?? Connection.Instance.ConnectionParameter;
            // The names are compared case-insensitively, and when they are equal no switch is
            // made.
            if (string.Equals(connectionParameter.Database, dbConnection.Database,
                StringComparison.InvariantCultureIgnoreCase))
                return;
            // On a SqlConnection, ChangeDatabase requires the connection to be open.
            dbConnection.ChangeDatabase(connectionParameter.Database);
        }

        // Verifica se o banco de dados existe.
        public bool DbExists(string dbName)
        {
            var query = DbExistsScript(dbName);
            // Any non-zero count means the database exists.
            return Connection.Instance.SqlExecuteScalar<int>(query) != 0;
        }

        // Query para verificar se a tabela de versão está criada.
        public string GetAddonTableInSboQuery(string dbName)
        {
            // The three-part sys.tables reference lets the query run from whatever database is
            // current, counting tables whose name contains Version.
            var query = "Select count(1) From [" + dbName?.Replace("]", "]]") + "].sys.tables  where name like '%Version%'";
            return query;
        }
    }
}
