/*
 * String extensions that pass quoting and database-qualified table naming to whichever generator
 * SqlDialectFactory currently holds.
 */
using Obberel.DI.SqlDialects;

namespace Obberel.DI.SqlDialects
{
    public static class SqlQueryExtentions
    {
        public static string Quote(this string tableOrField)
        {
            return SqlDialectFactory.Generator.SetQuote(tableOrField);
        }

        /// <summary>
        /// The extended string is the database name; the table name comes second.
        /// </summary>
        public static string TblFullName(this string dbName, string tableName)
        {
            return SqlDialectFactory.Generator.MakeFullTableName(dbName, tableName);
        }
    }
}
