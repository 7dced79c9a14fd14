/*
 * Creates the indexes that a TableAdapter reports through ICreateIndex, dropping any same-named
 * index on its table first. Adapters without ICreateIndex are skipped.
 */
using Obberel.DI;
using System.Linq;
using System;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class CreateIndexService
    {
        /// <summary>
        /// A null array throws in ToList, while null elements reach the other overload and return
        /// at the ICreateIndex check.
        /// </summary>
        public static void CreateIndex(params TableAdapter[] tableAdapter)
        {
            tableAdapter.ToList().ForEach(CreateIndex);
        }

        public static void CreateIndex(TableAdapter tableAdapter)
        {
            ICreateIndex tableAdapterCreateIndex = tableAdapter as ICreateIndex;

            if (tableAdapterCreateIndex == null) return;

            foreach (var item in tableAdapterCreateIndex.GetQueryForCreateIndex())
            {
                try
                {
                    // The pair's Key is the index name to drop and its Value the SQL run. Dropping
                    // first lets that SQL run again when the index already exists.
                    DropIndexIfExists(item.Key, tableAdapter.DBName, tableAdapter.TableName);

                    Connection.Instance.SqlServerExecute(item.Value, null);
                }
                catch (Exception ex)
                {
                    // The first failure stops the loop, so indexes created earlier stay in place,
                    // and the inner exception is kept.
                    throw new Exception("Erro ao criar o índice : " + item.Key + " \n " + ex.Message, ex);
                }
            }
        }

        private static void DropIndexIfExists(string indexDrop, string dbName, string tableName)
        {
            var sql = $@"IF EXISTS (Select T0.name From {QuoteIdentifier(dbName)}.SYS.indexes T0 inner join {QuoteIdentifier(dbName)}.SYS.objects T1 On T0.object_Id = T1.object_id where T0.name =N'{EscapeLiteral(indexDrop)}' and T1.name = N'{EscapeLiteral(tableName)}')
                  begin
                    DROP INDEX {QuoteIdentifier(indexDrop)} ON {QuoteIdentifier(dbName)}..{QuoteIdentifier(tableName)}
                  end";

            Connection.Instance.SqlServerExecute(sql, null);
        }

        private static string QuoteIdentifier(string name)
        {
            // Doubles ] inside brackets: "a]b" becomes "[a]]b]", and null gives "[]".
            return "[" + name?.Replace("]", "]]") + "]";
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes for the N'' literals: "a'b" becomes "a''b".
            return value?.Replace("'", "''");
        }
    }
}
