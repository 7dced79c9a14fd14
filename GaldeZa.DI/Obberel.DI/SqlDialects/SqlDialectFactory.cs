/*
 * Picks the SQL generator and the dialect for the server of Connection.Instance, and reads the
 * connection again on every access.
 */
namespace Obberel.DI.SqlDialects
{
    /// <summary>Dialeto e gerador de SQL do servidor da conexão corrente.</summary>
    public static class SqlDialectFactory
    {
        private static readonly ISqlQueryGenerator m_Hana = new SqlHanaScriptGenerator();
        private static readonly ISqlQueryGenerator m_SqlServer = new SqlServer();

        /// <summary>
        /// Hana gets one shared generator; any other server gets the shared SQL Server one.
        /// </summary>
        public static ISqlQueryGenerator Generator => Connection.Instance.IsHana ? m_Hana : m_SqlServer;

        public static ISqlDialect Dialect
        {
            get
            {
                // Without connection parameters, SQL Server 2008 is assumed. A new dialect is
                // built on each call, and any non-Hana type other than 2005 becomes 2008.
                var type = Connection.Instance.ConnectionParameter?.DbServerType ?? DbServerType.SqlServer2008;
                return type == DbServerType.Hana ? new SqlDialectHana() : (ISqlDialect)new SqlDialectSqlServer(type == DbServerType.SqlServer2005 ? type : DbServerType.SqlServer2008);
            }
        }
    }
}
