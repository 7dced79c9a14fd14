/*
 * Contract for building dialect-specific SQL. Most members return a tuple that pairs the statement
 * text with a list of TableAdapterField. They cover insert, update, delete, select and create
 * commands built from a TableAdapter, selects built from a TableQuery, and catalog queries that
 * check whether procedures, functions, tables or columns exist or list their names.
 * Implementations differ in quoting and in full table names, so callers build identifiers through
 * SetQuote and MakeFullTableName and not by hand.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace Obberel.DI.SqlDialects
{
    public interface ISqlQueryGenerator
    {
        Tuple<string, List<TableAdapterField>> GetInsertCommand(TableAdapter tableAdapter);
        Tuple<string, List<TableAdapterField>> GetDeleteCommand(TableAdapter tableAdapter);
        Tuple<string, List<TableAdapterField>> GetUpdateCommand(TableAdapter tableAdapter);
        Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery tableQuery);
        Tuple<string, List<TableAdapterField>> GetSelectCommand(TableAdapter tableAdapter);
        string SetQuote(string pName);
        string MakeFullTableName(string dbName, string tableName);
        Tuple<string, List<TableAdapterField>> GetExecute(StoredProcedure storedProcedure);
        Tuple<string, List<TableAdapterField>> GetCreateCommand(TableAdapter tableAdapter);
        Tuple<string, List<TableAdapterField>> GetAlterTableCommand(TableAdapter tableLog);
        /// <summary>
        /// Paged form of GetSelectStatment: the range start to end is taken by pageIdFieldName, and
        /// rows are sorted by pSortFieldName in direction pSortDirection.
        /// </summary>
        Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery pQuery, string pageIdFieldName, int start, int end, string pSortFieldName, eOrder pSortDirection);
        Tuple<string, List<TableAdapterField>> DropProcedureCommand(StoredProcedure storedProcedure);
        Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(StoredProcedure storedProcedure);
        /// <summary>
        /// Overload that takes the database and procedure names directly instead of a
        /// StoredProcedure. ExistsFunctionCommand below has the same pair.
        /// </summary>
        Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(string dbName, string procedureName);
        Tuple<string, List<TableAdapterField>> DropFunctionCommand(StoredProcedure storedProcedure);
        Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(StoredProcedure storedProcedure);
        Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(string dbName, string procedureName);
        Tuple<string, List<TableAdapterField>> ExistsTable(string dbName, string tableName);
        Tuple<string, List<TableAdapterField>> TableNamesCommand(string dbName);
        /// <summary>
        /// tableName defaults to null, so callers can leave it out.
        /// </summary>
        Tuple<string, List<TableAdapterField>> ColumnsNamesCommand(string dbName, string tableName = null);
        Tuple<string, List<TableAdapterField>> ExistsColumnCommand(string dbName, string tableName, string fieldName);
        Tuple<string, List<TableAdapterField>> DropTableCommand(string dbName, string pTableName);
        /// <summary>
        /// Tells callers whether several statements may be sent in one command or must be run one
        /// by one.
        /// </summary>
        bool SupportMultipleStatementByCommand { get; }
        /// <summary>
        /// Unlike the tuple members, this and GetDateServerCommnad return only SQL text, with no
        /// field list.
        /// </summary>
        string GetLastInsertIdCommand(TableAdapter tableAdapter);
        string GetDateServerCommnad();
    }
}
