/*
 * Adds an integer ImportedFromId column to one table when it is missing, and deletes rows by that
 * column plus a company column. The database name, table name and company column name passed to
 * the constructor are placed into the SQL as identifiers. The column has to exist before
 * DeletaImportedRecord runs, and CreateImportedFieldIfNotExists ensures that.
 */
namespace GaldeZa.DI.DataImport
{
    using Obberel.DI;
    using System.Data.SqlClient;
    using GaldeZa.DI.Helpers;

    public class RecordImported
    {
        private readonly string _dbName;
        private readonly string _tableName;
        private readonly string _companyFieldName;

        public RecordImported(string dbName, string tableName, string companyFieldName)
        {
            this._dbName = dbName;
            this._tableName = tableName;
            this._companyFieldName = companyFieldName;
        }

        /// <summary>
        /// Counts matching catalog rows and returns early when the count is non-zero, so repeated
        /// calls add the column only once.
        /// </summary>
        public void CreateImportedFieldIfNotExists()
        {
            string sql;
            string query1;
            if (Connection.Instance.IsHana)
            {
                sql = $@"
                SELECT

	                count(*)

                FROM M_CS_ALL_COLUMNS

                WHERE TABLE_NAME = '{this._tableName}' AND COLUMN_NAME = '{ImportedFieldName}' AND SCHEMA_NAME = '{this._dbName}'";

                var returnScalar = Connection.Instance.SqlExecuteScalar<int>(sql);

                if (returnScalar != 0)
                {
                    return;
                }

                query1 = $"ALTER TABLE \"{_dbName}\".\"{_tableName}\" ADD (\"{ImportedFieldName}\" int )";

                Connection.Instance.SqlServerExecute(query1);

                return;
            }

            // Matches on table name and column name in that database's INFORMATION_SCHEMA.COLUMNS,
            // in any schema.
            sql = $"Select COUNT(*) From [{this._dbName}].INFORMATION_SCHEMA.COLUMNS T0 Where T0.TABLE_NAME = '{this._tableName}' And T0.COLUMN_NAME = '{ImportedFieldName}'";

            if (Connection.Instance.SqlExecuteScalar<int>(sql) != 0)
            {
                return;
            }

            query1 = $"Alter Table [{this._dbName}]..[{this._tableName}] Add [{ImportedFieldName}] int";

            Connection.Instance.SqlServerExecute(query1);
        }

        /// <summary>
        /// Both ints are formatted into the WHERE clause; e.g. importedFromId 5 and companyId 2
        /// delete every row with ImportedFromId 5 and a company value of 2.
        /// </summary>
        public void DeletaImportedRecord(int importedFromId, int companyId)
        {
            Connection.Instance.SqlServerExecute(
                string.Format("Delete From [{0}]..[{1}] Where [{2}] = {3} And [{4}] = {5}", this._dbName, this._tableName, ImportedFieldName, importedFromId, this._companyFieldName, companyId
                ).ConvertSql());
        }

        /// <summary>
        /// Shared by the existence checks, both ALTER statements and the delete.
        /// </summary>
        public static readonly string ImportedFieldName = "ImportedFromId";
    }
}
