/*
 * Base class for repositories that run SQL through ADO.NET and map each reader row to an object
 * with a function the caller supplies. Each query opens a scope named "default" from TransManager
 * without a transaction. It then builds a command on that scope's connection through CreateCommand
 * and SetParameters, reads the rows and calls Complete. Query streams rows lazily. The
 * QueryOptionmized overloads read eagerly and give the mapper a column-name-to-ordinal dictionary,
 * built once per reader, for the cached Field* extensions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.DI.Sped.Repositories
{
    public class DataReaderRepositoryBase
    {
        /// <summary>
        /// The dialect generator turns the TableQuery into a tuple: Item1 is the SQL text and Item2
        /// the parameters.
        /// </summary>
        protected virtual IEnumerable<T> Query<T>(TableQuery tableQuery, Func<IDataReader, T> toObject)
        {
            var query = SqlDialectFactory.Generator.GetSelectStatment(tableQuery);
            return Query<T>(query.Item1, toObject, query.Item2);
        }
        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates it, and each
        /// enumeration opens a new scope and runs the SQL again. Complete is reached only after the
        /// last row has been yielded. If the caller stops early, the using blocks still dispose the
        /// reader and the scope.
        /// </summary>
        protected virtual IEnumerable<T> Query<T>(string sql, Func<IDataReader, T> toObject, IEnumerable<TableAdapterField> parameters = default)
        {
            using (var trans = TransManager.GetTrans("default", inTransaction: false))
            {
                using (var rdr = CreateCommand(trans.Connection, sql, parameters).ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        yield return toObject(rdr);
                    }
                    rdr.Close();
                }
                trans.Complete();
            }
        }
        private static IDbCommand CreateCommand(IDbConnection connection, string sql, IEnumerable<TableAdapterField> parameters)
        {
            var command = connection.CreateCommand();
            command.Connection = connection;
            command.CommandText = sql;
            command.CommandTimeout = 0; //sem limite
            SetParameters(command, parameters);
            return command;
        }
        private static void SetParameters(IDbCommand command, IEnumerable<TableAdapterField> parameters)
        {
            // A null parameter list counts as empty. A null Value is sent as DBNull.Value so the
            // parameter binds as SQL NULL.
            foreach (var parameter in parameters ?? new List<TableAdapterField>())
            {
                var dataParameter = command.CreateParameter();
                dataParameter.ParameterName = parameter.Name;
                dataParameter.DbType = parameter.DbType;
                dataParameter.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(dataParameter);
            }
        }
        /// <summary>
        /// Runs a count query first and allocates an array of exactly that length. It then fills
        /// the slots in read order, so result[c] holds the c-th row the reader returns.
        /// </summary>
        protected virtual T[] QueryOptionmized<T>(TableQuery tableQuery, Func<IDataReader, Dictionary<string, int>, T> toObject)
        {

            using (var trans = TransManager.GetTrans("default", inTransaction: false))
            {
                var result = new T[QueryCount(tableQuery)];
                var query = SqlDialectFactory.Generator.GetSelectStatment(tableQuery);
                using (var dataReader = CreateCommand(trans.Connection, query.Item1, query.Item2)
                    .ExecuteReader())
                {
                    // Maps each column name to its ordinal. A repeated column name makes
                    // Dictionary.Add throw ArgumentException, which is logged to the console and
                    // rethrown.
                    var hasIdByFaulName = new Dictionary<string, int>(dataReader.FieldCount);
                    for (var i = 0; i < dataReader.FieldCount; i++)
                    {
                        try
                        {
                            var fieldName = dataReader.GetName(i);
                            hasIdByFaulName.Add(dataReader.GetName(i), dataReader.GetOrdinal(fieldName));
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            throw;
                        }
                    }
                    var c = 0;
                    while (dataReader.Read())
                    {
                        // The same dictionary instance goes to every row, so the mapper's Field*
                        // calls only do dictionary lookups.
                        var item = toObject(dataReader, hasIdByFaulName);
                        result[c] = item;
                        c++;
                    }
                    dataReader.Close();
                }
                trans.Complete();
                return result;
            }
        }

        /// <summary>
        /// Builds a TableQuery from the given one, replacing its field list with one field named
        /// Records whose value is Count(1). It runs that query as a scalar through
        /// Obberel.DI.Connection.Instance, not through the scope's connection. The Int64 result
        /// sets the array length in the overload above.
        /// </summary>
        private Int64 QueryCount(TableQuery tableQuery)
        {
            var connection = Obberel.DI.Connection.Instance;
            var newTableQuery = new TableQuery(tableQuery)
            {
                Fields = new TableAdapterFieldCollection
                {
                    new TableAdapterField
                    {
                        Name = "Records",
                        FieldType = eFieldType.Unknown,
                        Value = "Count(1)"
                    }
                }
            };
            var query = SqlDialectFactory.Generator.GetSelectStatment(newTableQuery);
            return connection.SqlExecuteScalar<Int64>(query.Item1, query.Item2);
        }

        /// <summary>
        /// Works like the TableQuery overload but takes raw SQL and optional parameters, and it
        /// grows a List instead of counting first, so no second query runs. A duplicate column name
        /// throws here without console logging.
        /// </summary>
        protected virtual List<T> QueryOptionmized<T>(string tableQuery, Func<IDataReader, Dictionary<string, int>, T> toObject, IEnumerable<TableAdapterField> parameters = default)
        {

            using (var trans = TransManager.GetTrans("default", inTransaction: false))
            {
                var result = new List<T>();
                using (var dataReader = CreateCommand(trans.Connection, tableQuery, parameters)
                    .ExecuteReader())
                {
                    var hasIdByFaulName = new Dictionary<string, int>(dataReader.FieldCount);
                    for (var i = 0; i < dataReader.FieldCount; i++)
                    {
                        var fieldName = dataReader.GetName(i);
                        hasIdByFaulName.Add(dataReader.GetName(i), dataReader.GetOrdinal(fieldName));
                    }
                    while (dataReader.Read())
                    {
                        var item = toObject(dataReader, hasIdByFaulName);
                        result.Add(item);
                    }
                    dataReader.Close();
                }
                trans.Complete();
                return result;
            }
        }
    }
}
