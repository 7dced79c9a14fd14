/*
 * Checks whether a database or schema with a given name exists, and whether a table in a given
 * database holds any rows, using HANA or SQL Server syntax depending on
 * Connection.Instance.IsHana. Each caller-supplied name is escaped for its quoting context before
 * it is put into the SQL text, and any exception makes either check return false.
 */
using Obberel.DI;
using GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos;

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne
{
    public static class DBHelper
    {
        public static bool ExistDatabase(string dataBaseName)
        {
            try
            {
                // The same escaped literal feeds both queries, so a name like a'b becomes a''b in
                // either dialect.
                var nomeSeguro = EscaparLiteral(dataBaseName);

                var sqlExeDataBase =
                    $"SELECT name FROM master.sys.databases WHERE name = '{nomeSeguro}'";
                var hanaExeDataBase = $"SELECT Count(schema_name) FROM Schemas WHERE schema_name = '{nomeSeguro}'";

                if (Connection.Instance.IsHana)
                {
                    return Connection.Instance.SqlExecuteScalar<int>(hanaExeDataBase) > 0;
                }

                // The SQL Server query returns the name itself, so existence means a non-null,
                // non-empty scalar rather than a count.
                return !string.IsNullOrEmpty(Connection.Instance.SqlExecuteScalar<string>(sqlExeDataBase));
            }
            catch
            {
                // Connection or query errors are reported as "does not exist", so callers cannot
                // tell a failure apart from an absent database.
                return false;
            }
        }

        public static bool ExisteDadosNaBaseDoSap(string prefix, string dataBase)
        {
            try
            {
                // A null prefix is treated as empty, leaving just Contract.Definition.TableName as
                // the table name.
                var tabela = (prefix ?? string.Empty) + Contract.Definition.TableName;

                // The db..table form uses the database's default schema; any ] inside a name is
                // doubled so it cannot close the bracket early.
                var sqlExeDb =
                    $"SELECT COUNT(*) FROM [{EscaparColchete(dataBase)}]..[{EscaparColchete(tabela)}]";

                // HANA addresses the table as "schema"."table", with embedded double quotes
                // doubled.
                var hanaDb =
                    $"SELECT COUNT(*) FROM \"{EscaparAspasDuplas(dataBase)}\".\"{EscaparAspasDuplas(tabela)}\"";

                if (Connection.Instance.IsHana)
                {
                    return Connection.Instance.SqlExecuteScalar<int>(hanaDb) > 0;
                }

                return Connection.Instance.SqlExecuteScalar<int>(sqlExeDb) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Null becomes an empty string, so the query compares against '' instead of throwing.
        /// </summary>
        private static string EscaparLiteral(string valor)
        {
            return (valor ?? string.Empty).Replace("'", "''");
        }

        private static string EscaparColchete(string valor)
        {
            return (valor ?? string.Empty).Replace("]", "]]");
        }

        private static string EscaparAspasDuplas(string valor)
        {
            return (valor ?? string.Empty).Replace("\"", "\"\"");
        }
    }
}
