/*
 * Runs SQL through one shared instance whose ConnectionParameter selects the server, dialect and
 * database. Every public method ends in Run. Run takes the connection and transaction of the
 * current TransManager if there is one, otherwise it opens a new connection from the dialect. It
 * then switches to the configured database, builds a command with no timeout and the given
 * parameters, and passes the command to a delegate. Reader-based queries call a callback per row,
 * and Select fills a TableAdapter per row through LoadFrom. Table and column checks read a count
 * through SqlExecuteScalar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    /// <summary>
    /// Executa os comandos no banco que ConnectionParameter descreve, pelo dialeto do servidor (SQL Server pelo
    /// System.Data.SqlClient, Hana pelo provider Sap.Data.Hana). Dentro de um TransManager usa a conexão e a
    /// transação dele; fora, abre uma conexão por comando.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Single shared instance. Its ConnectionParameter is mutable and read at every call, so
        /// changing Database affects every later command.
        /// </summary>
        public static readonly Connection Instance = new Connection();

        public ConnectionParameter ConnectionParameter { get; set; }

        /// <summary>
        /// With no ConnectionParameter this is false, and the SQL Server paths are taken.
        /// </summary>
        public bool IsHana => ConnectionParameter?.DbServerType == DbServerType.Hana;

        public int SqlServerExecute(string sql, List<TableAdapterField> parameters = null)
        {
            // Returns the affected row count reported by ExecuteNonQuery.
            return Run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public DataTable SqlServerQuery(string sql, List<TableAdapterField> parameters = null)
        {
            return Run(sql, parameters, cmd =>
            {
                var table = new DataTable();
                using (var reader = cmd.ExecuteReader())
                    table.Load(reader);
                return table;
            });
        }

        public T SqlExecuteScalar<T>(string sql, List<TableAdapterField> parameters = null)
        {
            var value = Run(sql, parameters, cmd => cmd.ExecuteScalar());
            // No row or a NULL value gives default(T), so SqlExecuteScalar<int> with no result
            // returns 0.
            if (value == null || value is DBNull) return default(T);
            if (value is T typed) return typed;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // A value of another type is converted to T, or to its underlying type for
            // Nullable<T>, using the invariant culture. A long 3 read as int becomes 3, and for
            // int? the conversion targets int.
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public List<T> Query<T>(string sql, Func<IDataReader, T> map, List<TableAdapterField> parameters = null)
        {
            var list = new List<T>();
            // map runs once per row, and the list keeps the reader's order.
            Query(sql, reader => list.Add(map(reader)), parameters);
            return list;
        }

        public void Query(string sql, Action<IDataReader> action, List<TableAdapterField> parameters = null)
        {
            Run(sql, parameters, cmd =>
            {
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        action(reader);
                // The value is only there to satisfy Run's Func signature.
                return 0;
            });
        }

        public void Query<TState>(string sql, Action<TState, IDataReader> action, TState state, List<TableAdapterField> parameters = null)
        {
            // The same state object is handed to every call of action.
            Query(sql, reader => action(state, reader), parameters);
        }

        /// <summary>Registros lidos pela consulta, cada coluna no campo de mesmo nome.</summary>
        public List<T> Select<T>(string sql, List<TableAdapterField> parameters = null) where T : TableAdapter, new()
        {
            return Query(sql, reader =>
            {
                var item = new T();
                item.LoadFrom(reader);
                return item;
            }, parameters);
        }

        public bool ExistsTable(string dbName, string tableName)
        {
            // The dialect builds a count query; any count above zero means the table exists.
            return Count(SqlDialectFactory.Generator.ExistsTable(dbName, tableName)) > 0;
        }

        public bool ExistsColumn(string dbName, string tableName, string columnName)
        {
            return Count(SqlDialectFactory.Generator.ExistsColumnCommand(dbName, tableName, columnName)) > 0;
        }

        public void DropTable(string dbName, string tableName)
        {
            // A table that doesn't exist is skipped, so dropping it does nothing.
            if (!ExistsTable(dbName, tableName)) return;
            var command = SqlDialectFactory.Generator.DropTableCommand(dbName, tableName);
            SqlServerExecute(command.Item1, command.Item2);
        }

        private int Count(Tuple<string, List<TableAdapterField>> command)
        {
            return SqlExecuteScalar<int>(command.Item1, command.Item2);
        }

        private T Run<T>(string sql, List<TableAdapterField> parameters, Func<IDbCommand, T> execute)
        {
            var trans = TransManager.Current();
            // Inside a TransManager scope its open connection is reused; otherwise a new one is
            // created for this single command.
            var connection = trans?.Connection ?? SqlDialectFactory.Dialect.GetDbConnection(ConnectionParameter);
            try
            {
                // The transaction's connection is usually already open, so Open is called only
                // when it isn't.
                if (connection.State != ConnectionState.Open) connection.Open();
                SqlDialectFactory.Dialect.ChangeDatabaseIfNeeded(connection, ConnectionParameter);
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Transaction = trans?.Transaction;
                    // A timeout of 0 lets the command run with no time limit.
                    cmd.CommandTimeout = 0;
                    foreach (var field in parameters ?? Enumerable.Empty<TableAdapterField>())
                        cmd.Parameters.Add(CreateParameter(cmd, field));
                    return execute(cmd);
                }
            }
            finally
            {
                // Only a connection created here is disposed; the transaction's connection stays
                // open for the commands that follow.
                if (trans == null) connection.Dispose();
            }
        }

        private IDbDataParameter CreateParameter(IDbCommand cmd, TableAdapterField field)
        {
            var parameter = cmd.CreateParameter();
            if (!string.IsNullOrEmpty(field.Name))
                parameter.ParameterName = IsHana ? field.Name : "@" + field.Name.TrimStart('@');
            parameter.DbType = field.DbType;
            // A null value is sent as DBNull.Value, which the provider writes as SQL NULL.
            parameter.Value = field.Value ?? DBNull.Value;
            return parameter;
        }
    }
}
