/*
 * Contract for a database-specific dialect. It reports its server type, builds connections and
 * connection strings from an optional ConnectionParameter, and runs database-level tasks such as
 * checking, creating or switching databases, checking read-committed snapshot, and reading the
 * last inserted id of a table column.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Obberel.DI.SqlDialects
{
    public interface ISqlDialect
    {
        /// <summary>
        /// Tipo de banco de dados
        /// </summary>
        DbServerType DataServerType { get; }

        string CommomDb { get; }
        IDbConnection GetDbConnection(ConnectionParameter connectionParameter = null);
        string GetConnString(ConnectionParameter connectionParameter);
        void SetDefaultDatabase(string dbName);
        void CheckIfReadCommitedSnapshotEnabled(string dbName);
        void CreateDbIfDosentExists(string dbName);
        long GetLastInsertId(string dbName, string tableName, string columnaName);
        string GetAddonTableInSboQuery(string dbName);
        void ChangeDatabaseIfNeeded(IDbConnection dbConnection, ConnectionParameter connectionParameter = null);
        bool DbExists(string dataBaseName);
    }
}
