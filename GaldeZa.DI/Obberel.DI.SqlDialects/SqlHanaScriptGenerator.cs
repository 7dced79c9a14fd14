/*
 * Builds SQL text for a SAP HANA database together with ordered parameter lists: SELECT queries
 * from TableQuery trees, INSERT, UPDATE, DELETE, CREATE and ALTER statements from TableAdapter
 * column lists, procedure calls, and schema lookups against the catalog views. Each public command
 * method returns a Tuple of SQL text and a list of TableAdapterField values. SELECT generation
 * walks the query recursively through fields, FROM, sub-queries, joins, WHERE, ORDER BY and LIMIT.
 * While it writes each condition, it appends the bound values to the shared Parameters collection.
 * Placeholders are positional "?" marks, so values must be collected in exactly the order their
 * marks appear in the text. The top-level select methods reset Parameters first and convert it to
 * the returned list at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Obberel.Framework;

namespace Obberel.DI.SqlDialects
{
    internal class SqlHanaScriptGenerator : ISqlQueryGenerator
    {
        public SqlHanaScriptGenerator()
        {
            // Starts with an empty collection so the helpers that add to or search Parameters have
            // something to work with before any select entry point resets it.
            Parameters = new WhereCollection();
        }

        /// <summary>
        /// Holds the condition values gathered while one SELECT is being written, in the same order
        /// as their "?" placeholders. GetParamFieldName also searches it to make parameter names
        /// unique. Calls on one instance share it, so one statement has to be finished before the
        /// next one starts.
        /// </summary>
        private WhereCollection Parameters { get; set; }

        /// <summary>
        /// Wraps a query in ROW_NUMBER paging. For example, with pStart 11 and pEnd 20, the outer
        /// query keeps rows 11 through 20, because BETWEEN includes both ends, giving 10 rows
        /// ordered by the row number.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery pQuery, string pPageIdName, int pStart, int pEnd, string pField, eOrder pOrder)
        {
            // First throws if pField does not name one of the query's fields. The resulting ORDER
            // BY text becomes the window specification of ROW_NUMBER.
            var orderBy = GetOrderBy(new List<OrderBy> { new OrderBy(new QueryParam(pQuery.Fields.First(c => c.Name == pField)), pOrder) });
            // Adds the row-number column directly to the caller's query, so pQuery.Fields holds
            // one more field after this call. As an eValueField, its Value is written verbatim
            // before "as".
            pQuery.Fields.Add(new TableAdapterField { Name = pPageIdName, FieldType = eFieldType.eValueField, Value = string.Format("ROW_NUMBER() OVER ({0})", orderBy) });

            // Clears values from any earlier statement so that only this query's placeholders are
            // collected.
            Parameters = new WhereCollection();
            var sqlResult = string.Format("SELECT T0Limit.* FROM ( {0} ) AS T0Limit WHERE {1} BETWEEN {2} AND {3} ORDER BY {1} ASC", GetSelectComplexStatmentInternal(pQuery), SetQuote(pPageIdName), pStart, pEnd);
            // Turns each collected condition into a bound value; GetDataParameter adds LIKE
            // wildcards where needed.
            var parameters = Parameters.Select(GetDataParameter).ToList();
            return new Tuple<string, List<TableAdapterField>>(sqlResult, parameters);
        }

        public Tuple<string, List<TableAdapterField>> DropProcedureCommand(StoredProcedure storedProcedure)
        {
            // Both names are wrapped in double quotes and the command has no parameters.
            return new Tuple<string, List<TableAdapterField>>("DROP PROCEDURE \"" + storedProcedure.DBName + "\".\"" + storedProcedure.ProcedureName + "\"", new List<TableAdapterField>());
        }
        public Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(StoredProcedure storedProcedure)
        {
            return ExistsProcedureCommand(storedProcedure.DBName, storedProcedure.ProcedureName);
        }

        public Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(string dbName, string procedureName)
        {
            // The two "?" are filled by position: schema first, then procedure name. The Name
            // values on the parameters only label them.
            var strQyerySql = "Select Count(1) From Procedures Where SCHEMA_NAME = ? And Procedure_Name = ?";
            return new Tuple<string, List<TableAdapterField>>(strQyerySql, new List<TableAdapterField>() { new TableAdapterField { Name = "DBName", Value = dbName }, new TableAdapterField { Name = "ProcedureName", Value = procedureName } });
        }

        public Tuple<string, List<TableAdapterField>> ExistsTable(string dbName, string tableName)
        {
            // Looks up a table in M_CS_TABLES. The count is the result, so a missing table gives
            // 0.
            return new Tuple<string, List<TableAdapterField>>("Select Count(1) From M_CS_TABLES Where SCHEMA_NAME = ? And Table_Name = ?", new List<TableAdapterField>() { new TableAdapterField { Name = "DBName", Value = dbName }, new TableAdapterField { Name = "TableName", Value = tableName } });
        }

        public Tuple<string, List<TableAdapterField>> TableNamesCommand(string dbName)
        {
            // The only parameter has no Name. Binding is by position, so it fills the single "?".
            return new Tuple<string, List<TableAdapterField>>("Select Table_Name From M_CS_TABLES Where SCHEMA_NAME = ?", new List<TableAdapterField>() { new TableAdapterField { Value = dbName } });
        }

        public Tuple<string, List<TableAdapterField>> ColumnsNamesCommand(string dbName, string tableName = null)
        {
            var first = new TableAdapterField { Name = "DBName", Value = dbName };
            // With no table name the query lists the columns of every table in the schema and
            // binds one value; otherwise a second filter and a second value are added.
            if (string.IsNullOrEmpty(tableName))
                return new Tuple<string, List<TableAdapterField>>("Select Table_Name, COlumn_Name From M_CS_COLUMNS Where SCHEMA_NAME = ?", new List<TableAdapterField>() { first });
            
            var secound = new TableAdapterField { Name = "TableName", Value = tableName };


            return new Tuple<string, List<TableAdapterField>>("Select Table_Name, Column_Name From M_CS_COLUMNS Where SCHEMA_NAME = ? AND TABLE_NAME = ?", new List<TableAdapterField>() { first, secound });
        }

        public Tuple<string, List<TableAdapterField>> ExistsColumnCommand(string dbName, string tableName, string fieldName)
        {
            var first = new TableAdapterField { Name = "DBName", Value = dbName };
            var secound = new TableAdapterField { Name = "TableName", Value = tableName };
            var third = new TableAdapterField { Name = "FieldName", Value = fieldName };


            // Parameter order matches the three placeholders: schema, table, column.
            return new Tuple<string, List<TableAdapterField>>("Select Count(Column_Name) From M_CS_COLUMNS Where SCHEMA_NAME = ? AND TABLE_NAME = ? AND Column_Name  = ?", new List<TableAdapterField>() { first, secound, third });
        }

        /// <summary>
        /// Reports that one command text may hold only one statement for this dialect.
        /// </summary>
        public bool SupportMultipleStatementByCommand { get { return false; } }

        /// <summary>
        /// Reads the last identity value generated in the current session from the one-row DUMMY
        /// table; the tableAdapter argument is not used.
        /// </summary>
        public string GetLastInsertIdCommand(TableAdapter tableAdapter) => "SELECT CURRENT_IDENTITY_VALUE() FROM DUMMY";

        public string GetDateServerCommnad()
        {
            return "SELECT current_timestamp FROM DUMMY";
        }

        public Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery tableAdapter)
        {
            return GetSelectComplexStatment(tableAdapter);
        }

        public Tuple<string, List<TableAdapterField>> GetSelectCommand(TableAdapter tableAdapter)
        {
            // Builds a TableQuery from the adapter; the true flag is passed to its constructor.
            var queryTable = new TableQuery(tableAdapter, true);
            return GetSelectStatment(queryTable);
        }

        /// <summary>
        /// Top-level entry for a full SELECT: it resets Parameters, writes the text, then converts
        /// the collected conditions into the returned values in placeholder order.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetSelectComplexStatment(TableQuery pTableQuery)
        {
            Parameters = new WhereCollection();
            string sqlResult = GetSelectComplexStatmentInternal(pTableQuery).ToString();
            var parameters = Parameters.Select(GetDataParameter).ToList();
            return new Tuple<string, List<TableAdapterField>>(sqlResult, parameters);
        }

        /// <summary>
        /// Fills in missing table aliases across the whole query tree before any text is written,
        /// so that conditions and fields are qualified.
        /// </summary>
        private StringBuilder GetSelectComplexStatmentInternal(TableQuery pTableQuery)
        {
            SetAliasName(pTableQuery);
            var result = new StringBuilder();
            result.AppendLine(GetSelectStringBuilder(pTableQuery).ToString());
            return result;
        }

        /// <summary>
        /// Joins sub-queries into one block. The UNION keyword goes before every query after the
        /// first and is taken from that query's Union setting. For example, three queries give Q1
        /// UNION ALL Q2 UNION ALL Q3.
        /// </summary>
        private StringBuilder GetInternalQuery(IEnumerable<TableQuery> tableQueries)
        {
            var result = new StringBuilder();
            foreach (TableQuery tableQuery in tableQueries)
            {
                if (result.Length > 0)
                    result.AppendLine(GetUnionType(tableQuery.Union));
                result.AppendLine(GetSelectStringBuilder(tableQuery).ToString());
            }
            return result;
        }

        /// <summary>
        /// Writes one SELECT in a fixed clause order: fields, FROM, optional sub-query block,
        /// joins, WHERE, ORDER BY, LIMIT. Parameters are added as conditions are written, so this
        /// order is also the order of the values.
        /// </summary>
        private StringBuilder GetSelectStringBuilder(TableQuery pQuery)
        {

            var result = new StringBuilder();
            result.AppendLine("  SELECT ");
            // When DISTINCT is set it follows SELECT and comes before the field list.
            if (pQuery.Distinct) result.AppendLine(" DISTINCT ");
            result.Append(GetFieldsResult(pQuery.Fields.ToList(), pQuery.Fields.AllFields));
            if (!string.IsNullOrEmpty(pQuery.TableName))
                result.AppendFormat("  FROM {0} ", GetTableName(pQuery.DbName, pQuery.TableName, pQuery.Alias, pQuery.SchemaTable));
            else
                result.AppendLine("  FROM  ");
            if (pQuery.InternalQuery != null && pQuery.InternalQuery.Count > 0)
            {
                result.Append(" ( ");
                result.AppendLine(GetInternalQuery(pQuery.InternalQuery).ToString());
                // The alias names the derived table so the outer query can refer to its columns.
                result.Append(" ) " + (string.IsNullOrEmpty(pQuery.Alias) ? "" : pQuery.Alias));
            }
            if (pQuery.Joins != null && pQuery.Joins.Count > 0)
            {
                foreach (Join tableInner in pQuery.Joins)
                    result.Append(GetInnerJoin(tableInner));
            }

            // Join ON conditions have already added their values at this point, so WHERE values
            // come after them, matching where their "?" marks sit in the text.
            if (pQuery.Wheres.Count > 0)
                result.AppendLine(GetWhere(pQuery.Wheres).ToString());

            if (pQuery.OrderBy.Count > 0)
                result.AppendLine(GetOrderBy(pQuery.OrderBy).ToString());

            // A Top of zero still writes LIMIT 0; only a negative Top leaves out the clause.
            if (pQuery.Top >= 0)
                result.AppendFormat(" LIMIT {0} ", pQuery.Top);
            return result;
        }

        /// <summary>
        /// Each non-empty WhereCollection becomes one parenthesised group, and groups are joined by
        /// the group's own Relation. For example, two groups give WHERE ( "T0"."A" = ? AND "T0"."B"
        /// &gt; ? ) OR ( "T0"."C" = ? ).
        /// </summary>
        private StringBuilder GetWhere(IEnumerable<WhereCollection> pWhere)
        {
            var result = new StringBuilder();
            foreach (var w in pWhere.Where(w => !w.IsEmpty()))
            {
                if (result.Length > 0)
                    result.Append(GetRelationShip(w.Relation));
                StringBuilder where = new StringBuilder();
                foreach (var w1 in w)
                {
                    // Only conditions after the first get their AND or OR prefix, so a group never
                    // begins with a connective.
                    if (where.Length > 0)
                        where.AppendFormat("\n\t{0}", GetConditionFieldName(w1, true, true));
                    else
                        where.AppendFormat("\t{0}", GetConditionFieldName(w1, false, true));
                }
                // A group that produced no text is skipped, so no empty "( )" appears.
                if (where.Length > 0)
                    result.AppendFormat("( {0} )", where);
            }
            // The WHERE keyword is added only when some group produced text, so an all-empty
            // filter adds nothing.
            if (result.Length > 0)
                result.Insert(0, " WHERE \n");
            return result;
        }
        /// <summary>
        /// Each ordering column goes on its own line. The comma check runs before the line is
        /// appended, so only the first entry has no leading comma. Field aliases are left out
        /// because ORDER BY names the column.
        /// </summary>
        private StringBuilder GetOrderBy(IEnumerable<OrderBy> pOrder)
        {
            var result = new StringBuilder();
            foreach (var o in pOrder)
                result.AppendFormat("\t{0} {1} {2}\n", result.Length > 0 ? "," : "", GetFieldName(o.Field.AliasTableName, o.Field.FieldName, string.Empty), GetOrderDirection(o.Order));
            if (result.Length > 0)
                result.Insert(0, " ORDER BY \n");
            return result;
        }

        /// <summary>
        /// Any other value gives no direction keyword, which leaves the database's default order.
        /// </summary>
        private static string GetOrderDirection(eOrder peOrder)
        {
            switch (peOrder)
            {
                case eOrder.eoASC:
                    return " ASC ";
                case eOrder.eoDESC:
                    return " DESC ";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only UNION ALL is supported; every other union type throws NotSupportedException.
        /// </summary>
        private string GetUnionType(eUnionType eUnionType)
        {
            switch (eUnionType)
            {
                case eUnionType.eutAll:
                    return " UNION ALL ";

                default:
                    throw new NotSupportedException(eUnionType.ToString());
                    }
        }


        /// <summary>
        /// A joined query that has fields is written as a parenthesised sub-select with its alias;
        /// otherwise it is written as a plain quoted table reference. The ON conditions follow in
        /// both cases.
        /// </summary>
        private StringBuilder GetInnerJoin(Join pJoin)
        {
            StringBuilder result = new StringBuilder();
            result.Append(GetJoinRelationShip(pJoin.RelationShip));
            if (pJoin.TableQuery.Fields.Count > 0)
                result.AppendFormat("( {0} ) {1}", GetSelectStringBuilder(pJoin.TableQuery), pJoin.TableQuery.Alias);
            else
                result.AppendFormat("{0} ", GetTableName(pJoin.TableQuery.DbName, pJoin.TableQuery.TableName, pJoin.TableQuery.Alias, pJoin.TableQuery.SchemaTable));
            result.Append(GetJoinOn(pJoin.On));
            return result;
        }

        /// <summary>
        /// Any other join type throws NotSupportedException.
        /// </summary>
        private string GetJoinRelationShip(eJoinRelationShip peJoinRelationShip)
        {
            switch (peJoinRelationShip)
            {
                case eJoinRelationShip.ejrInnerJoin:
                    return " INNER JOIN ";
                case eJoinRelationShip.ejrLeftJoin:
                    return " LEFT JOIN ";
                case eJoinRelationShip.ejrOuterJoin:
                    return " OUTER JOIN ";
                default:
                    throw new NotSupportedException(peJoinRelationShip.ToString());
            }
        }

        /// <summary>
        /// Each field is written as an optional value expression, then the quoted name and alias. A
        /// FieldType of 0 writes the column itself. A numeric type or an eValueField writes its
        /// Value verbatim followed by "as". Any other type writes its Value as a quoted literal
        /// with single quotes doubled, so O'Brien becomes 'O''Brien' as "Name".
        /// </summary>
        private StringBuilder GetFieldsResult(List<TableAdapterField> pFields, bool allField)
        {
            StringBuilder result = new StringBuilder();
            foreach (var f in pFields)
                result.AppendFormat("\t{0} {2} {1}\n", result.Length > 0 ? "," : "", GetFieldName(f.TableAlias, f.Name, f.Alias), f.FieldType == 0 ? string.Empty : (!f.DbTypeIsNumeric() && f.FieldType != eFieldType.eValueField) ? string.Format("'{0}' as ", Convert.ToString(f.Value).Replace("'", "''")) : string.Format("{0} as", f.Value));
            // With no fields and AllFields set, the query selects every column with *; with no
            // fields and AllFields not set, the list stays empty.
            if (pFields.Count == 0 & allField)
                result.AppendLine(" * ");
            return result;

        }


        /// <summary>
        /// Goes through joined queries and sub-queries recursively, so each nested level gets its
        /// own alias and not the outer one.
        /// </summary>
        private void SetAliasName(TableQuery tableQuery)
        {
            foreach (var item in tableQuery.Fields)
                SetAliasNameForField(tableQuery, item);
            foreach (var myOn in tableQuery.Where)
                SetAliasNameForField(tableQuery, myOn);

            if (tableQuery.Joins != null && tableQuery.Joins.Count > 0)
            {
                foreach (Join tableInner in tableQuery.Joins)
                    SetAliasName(tableInner.TableQuery);
            }
            if (tableQuery.InternalQuery != null && tableQuery.InternalQuery.Count > 0)
            {
                foreach (TableQuery query in tableQuery.InternalQuery)
                    SetAliasName(query);
            }

        }

        /// <summary>
        /// A condition keeps any alias it already has; otherwise it takes the alias of the query it
        /// belongs to, if that query has one.
        /// </summary>
        private void SetAliasNameForField(TableQuery tableQuery, QueryParam myOn)
        {
            if (string.IsNullOrEmpty(myOn.AliasTableName))
                if (!string.IsNullOrEmpty(tableQuery.Alias))
                    myOn.AliasTableName = tableQuery.Alias;

        }

        /// <summary>
        /// Only result fields take the query alias. Value fields such as the ROW_NUMBER column stay
        /// unqualified.
        /// </summary>
        private static void SetAliasNameForField(TableQuery tableQuery, TableAdapterField item)
        {
            if (string.IsNullOrEmpty(item.TableAlias))
                if (item.FieldType == eFieldType.eResult)
                    item.TableAlias = tableQuery.Alias;

        }

        /// <summary>
        /// Produces "db"."table" alias; the schemaTable flag does not affect the text.
        /// </summary>
        public string GetTableName(string pdbName, string pTableName, string pAliasName, bool schemaTable)
        {
            var tableName = '"' + pdbName + "\".\"" + pTableName+ "\" " + pAliasName;            
            return tableName;
        }

        /// <summary>
        /// For example, ("T0", "Code", "C") gives "T0"."Code" AS "C", and empty aliases leave out
        /// the prefix and the AS part.
        /// </summary>
        public string GetFieldName(string tableAlias, string fieldName, string fieldAlias)
        {            
            var fieldAliasValue = string.IsNullOrEmpty(fieldAlias) ? string.Empty : "AS \"" + fieldAlias +  "\"";
            var tableAliasValue = string.IsNullOrEmpty(tableAlias) ? string.Empty : '"' + tableAlias +  "\".";
            var field = tableAliasValue + '"' + fieldName + "\" " + fieldAliasValue;
            return field;
        }

        /// <summary>
        /// Every ON condition after the first gets its relationship prefix. Because pWithNameParam
        /// is true, values are added to Parameters in the order they are written.
        /// </summary>
        public StringBuilder GetJoinOn(WhereCollection pOn)
        {
            var result = new StringBuilder();
            foreach (QueryParam queryParam in pOn)
                result.AppendFormat("\t{0}\n", GetConditionFieldName(queryParam, result.Length > 0, true));
            if (result.Length > 0)
                result.Insert(0, " ON ");
            return result;
        }

        /// <summary>
        /// Builds the bound value for one condition. The LIKE variants wrap Value1 in % wildcards,
        /// so "ab" with ecLike becomes "%ab%". Null checks have no value, and passing one here
        /// throws.
        /// </summary>
        public TableAdapterField GetDataParameter(QueryParam pQueryParam)
        {
            switch (pQueryParam.Condition)
            {
                case eCondition.ecLikeStart:
                    return CreateDataParameter(pQueryParam.FieldName, pQueryParam.DbType, pQueryParam.Value1 + "%");
                case eCondition.ecLikeEnd:
                    return CreateDataParameter(pQueryParam.FieldName, pQueryParam.DbType, "%" + pQueryParam.Value1);
                case eCondition.ecLike:
                    return CreateDataParameter(pQueryParam.FieldName, pQueryParam.DbType, "%" + pQueryParam.Value1 + "%");
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:
                    // The Between and NotBetween cases return only Value1. The second bound
                    // reaches Parameters as its own entry, because AddNewParamToParameters copies
                    // Value2 into Value1.
                    return CreateDataParameter(pQueryParam.FieldName, pQueryParam.DbType, pQueryParam.Value1);
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    break;
                default:
                    return CreateDataParameter(pQueryParam.FieldName, pQueryParam.DbType, pQueryParam.Value1);
            }
            throw new Exception("AddDataParameter: Parametros errados foram passados");
        }

        /// <summary>
        /// Booleans are bound as Int16, the same mapping GetParameters uses.
        /// </summary>
        public TableAdapterField CreateDataParameter(string pFieldName, DbType pDbTYpe, object pValue)
        {
            TableAdapterField par = new TableAdapterField
            {
                Name = pFieldName,
                DbType = pDbTYpe == DbType.Boolean ? DbType.Int16 : pDbTYpe,
                Value = pValue
            };
            return par;
        }
        /// <summary>
        /// Writes one condition as an optional AND or OR, then the qualified field, the operator,
        /// and the right-hand side.
        /// </summary>
        public string GetConditionFieldName(QueryParam pQueryParam, bool pRelantionShip, bool pWithNameParam)
        {
            var result = new StringBuilder();
            if (pRelantionShip)
                result.Append(GetRelationShip(pQueryParam.Relationship));
            result.Append(GetFieldName(pQueryParam.AliasTableName, pQueryParam.FieldName, string.Empty));
            result.Append(GetCondition(pQueryParam.Condition));
            result.Append(GetConditionValue(pQueryParam, pWithNameParam));
            return result.ToString();
        }

        /// <summary>
        /// With pWithNameParam the right-hand side is either another column or "?" placeholders
        /// that record values. Without it, the text is built from the field name and no value is
        /// recorded.
        /// </summary>
        public string GetConditionValue(QueryParam pQueryParam, bool pWithNameParam)
        {
            if (pWithNameParam)
            {
                return pQueryParam.Value1Column != null ? GetConditionValueByColumn(pQueryParam) : GetConditionValueByParam(pQueryParam);
            }
            var value = string.Empty;
            switch (pQueryParam.Condition)
            {
                case eCondition.ecLikeStart:
                    value = string.Format("{0}%", pQueryParam.FieldName);
                    break;
                case eCondition.ecLikeEnd:
                    value = string.Format("%{0}", pQueryParam.FieldName);
                    break;
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:
                    // Writes the field name with suffixes 1 and 2, for example Code1 AND Code2.
                    value = string.Format("{0}1 {1} {0}2", pQueryParam.FieldName, GetRelationShip(eRelationship.erAnd));
                    break;
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    break;
                case eCondition.ecIn:
                case eCondition.ecNotIn:
                    value = string.Format("({0})", pQueryParam.FieldName);
                    break;
                default:
                    value = string.Format(pQueryParam.FieldName);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Compares against other columns, so nothing is added to Parameters. BETWEEN takes its two
        /// bounds from Value1Column and Value2Column.
        /// </summary>
        private string GetConditionValueByColumn(QueryParam pQueryParam)
        {
            string value;

            switch (pQueryParam.Condition)
            {
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:

                    value = string.Format("{0} {1} {2}", GetFieldName(pQueryParam.Value1Column.AliasTableName, pQueryParam.Value1Column.FieldName, string.Empty), GetRelationShip(eRelationship.erAnd), GetFieldName(pQueryParam.Value2Column.AliasTableName, pQueryParam.Value2Column.FieldName, string.Empty));
                    break;
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    value = "";
                    break;
                default:
                    value = GetFieldName(pQueryParam.Value1Column.AliasTableName, pQueryParam.Value1Column.FieldName, string.Empty);
                    break;

            }
            return value;
        }

        /// <summary>
        /// Writes placeholders and records the matching values in Parameters in the same order. The
        /// base name is made unique first, so repeated use of one field gives Code, Code1 and so
        /// on.
        /// </summary>
        private string GetConditionValueByParam(QueryParam pQueryParam)
        {
            var value = string.Empty;
            var name = GetParamFieldName(pQueryParam.FieldName);
            switch (pQueryParam.Condition)
            {
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:
                    // Both bounds get their own entry, with suffixes 1 and 2, and their order
                    // follows the two "?" marks.
                    value = "? " + GetRelationShip(eRelationship.erAnd) + " ?";
                    AddNewParamToParameters(name + "1", pQueryParam, false);
                    AddNewParamToParameters(name + "2", pQueryParam, true);
                    break;
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    break;
                case eCondition.ecIn:
                case eCondition.ecNotIn:
                    // A string is treated as one value and not as a sequence of characters. Any
                    // other IEnumerable is expanded, and anything else becomes a one-element
                    // array.
                    var values = (pQueryParam.Value1 is string ? null : pQueryParam.Value1 as IEnumerable)?.Cast<object>().ToArray() ?? new[] { pQueryParam.Value1 };
                    if (!values.Any())
                    {
                        // An empty list becomes a sub-select from DUMMY that returns no rows, so
                        // IN matches nothing and NOT IN matches everything, and no empty "()" is
                        // written.
                        value = "(SELECT " + GetFieldName(pQueryParam.AliasTableName, pQueryParam.FieldName, string.Empty) + " FROM DUMMY WHERE 1 = 0)";
                    }
                    else
                    {
                        var lst = new List<string>();
                        for (var i = 0; i < values.Length; i++)
                        {
                            // Each element gets its own name and entry. For example, the values 5
                            // and 7 for Id give Id0 and Id1 with text (?,?).
                            var paramName = "{0}{1}".Fmt(name, i);
                            var param = new QueryParam(pQueryParam) { FieldName = paramName, Value1 = values[i] };
                            lst.Add(paramName);
                            AddNewParamToParameters(paramName, param, false);
                        }
                        value = string.Format("({0})".Fmt(string.Join(",", lst.Select(c => "?").ToArray())));
                    }
                    break;
                default:
                    value = "?";
                    AddNewParamToParameters(name, pQueryParam, false);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Works on a copy so the caller's condition keeps its name and values. For the upper
        /// bound, Value2 is moved into Value1 because GetDataParameter reads only Value1.
        /// </summary>
        private void AddNewParamToParameters(string pPramName, QueryParam pQueryParam, bool pValue2)
        {
            var param = new QueryParam(pQueryParam) { FieldName = pPramName };
            if (pValue2)
            {
                param.Value1 = param.Value2;
            }
            Parameters.Add(param);
        }


        /// <summary>
        /// Counts the collected parameters whose names start with the field name and adds that
        /// count as a suffix. For example, after Code is added, the next Code becomes Code1.
        /// </summary>
        private string GetParamFieldName(string pFieldName)
        {
            var lastParmers = Parameters.FindAll(p => p.FieldName.StartsWith(pFieldName)).Count;
            return pFieldName + (lastParmers == 0 ? string.Empty : lastParmers.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Any condition not listed gives an empty operator.
        /// </summary>
        public string GetCondition(eCondition eCondition)
        {
            var value = string.Empty;

            switch (eCondition)
            {
                case eCondition.ecEqual:
                    value = "=";
                    break;
                case eCondition.ecGraterThan:
                    value = ">";
                    break;
                case eCondition.ecLessThan:
                    value = "<";
                    break;
                case eCondition.ecGraterEqual:
                    value = ">=";
                    break;
                case eCondition.ecLessEqual:
                    value = "<=";
                    break;
                case eCondition.ecNotEqual:
                    value = "<>";
                    break;
                case eCondition.ecLike:
                case eCondition.ecLikeStart:
                case eCondition.ecLikeEnd:
                    value = " Like ";
                    break;
                case eCondition.ecNotLike:
                    value = " Not Like ";
                    break;
                case eCondition.ecBetween:
                    value = " Between ";
                    break;
                case eCondition.ecNotBetween:
                    value = " Not Between ";
                    break;
                case eCondition.ecIsNull:
                    value = " Is Null ";
                    break;
                case eCondition.ecNotNull:
                    value = " Is Not Null ";
                    break;
                case eCondition.ecIn:
                    value = " In ";
                    break;
                case eCondition.ecNotIn:
                    value = " Not In ";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Any other relationship gives an empty string, so no connective is written.
        /// </summary>
        public string GetRelationShip(eRelationship pRelationship)
        {
            switch (pRelationship)
            {
                case eRelationship.erAnd:
                    return " AND ";
                case eRelationship.erOr:
                    return " OR ";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Leaves out identity columns and columns whose Value is null. The column list and the "?"
        /// list are built in the same loop, so their counts and order match the parameter list from
        /// GetParameters.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetInsertCommand(TableAdapter tableAdapter)
        {
            var fields = new StringBuilder();
            var values = new StringBuilder();
            var columns = tableAdapter.Collumns.Where(p => !p.Identity && p.Value != null).ToList();
            foreach (var field in columns)
            {
                if (fields.Length > 0)
                {
                    fields.Append("   , ");
                    values.Append("   , ");
                }
                else
                {
                    fields.Append("     ");
                    values.Append("     ");
                }
                fields.AppendLine(SetQuote(field.Name));
                values.AppendFormat("?");
            }
            if (fields.Length == 0)
                throw new Exception(string.Format("Não há campos definidos para o objeto [{0}]", tableAdapter));
            var strSql = new StringBuilder();
            strSql.AppendLine(" INSERT INTO  " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " ( ");
            strSql.AppendLine(fields.ToString());
            strSql.AppendLine(") VALUES (");
            strSql.AppendLine(values.ToString());
            strSql.AppendLine(") ");

            var parameters = GetParameters(columns);
            return new Tuple<string, List<TableAdapterField>>(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Every non-key column is set, and the key columns are then added for the WHERE clause.
        /// The parameter list therefore runs SET values first, then keys, which is the order of the
        /// "?" marks.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetUpdateCommand(TableAdapter tableAdapter)
        {
            var fields = new StringBuilder();
            var parameters = new List<TableAdapterField>();
            foreach (TableAdapterField field in tableAdapter.Collumns.Where(p => !p.Key))
            {
                fields.Append(fields.Length > 0 ? "   , " : "     ");
                fields.AppendLine(SetQuote(field.Name) + " = ?");
                parameters.Add(field);
            }
            // When every column is a key there is nothing to set, and the method returns null, not
            // a command.
            if (fields.Length == 0)
                return null;

            var strSql = new StringBuilder();
            strSql.AppendLine(" Update " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " SET  ");
            strSql.AppendLine(fields.ToString());
            strSql.AppendLine("  ");
            strSql.AppendLine(GetWhereCommand(tableAdapter, ref parameters));
            return new Tuple<string, List<TableAdapterField>>(strSql.ToString(), GetParameters(parameters));
        }
        /// <summary>
        /// Writes each column as its quoted name, its type and, for identity columns, GENERATED BY
        /// DEFAULT AS IDENTITY. For example, key Id int and Name NVARCHAR(50) give ("Id" int
        /// GENERATED..., "Name" NVARCHAR (50) , PRIMARY KEY ("Id")).
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetCreateCommand(TableAdapter tableAdapter)
        {
            var columns = tableAdapter.Collumns;
            Func<TableAdapterField, string> createSequenceDefault = s => s.Identity ? "GENERATED BY DEFAULT AS IDENTITY" : string.Empty;
            var cols = string.Join(",", columns.Select(colum => "\"" + colum.Name + "\"" + " " + GetCreateFieldType(colum) + " " + createSequenceDefault.Invoke(colum)));
            var pks = string.Join(",", tableAdapter.Collumns.Where(c => c.Key).Select(colum => "\"" + colum.Name + "\""));

            // The key list is a string here, so Any is true when at least one key column was
            // joined in; without keys the PRIMARY KEY clause is left out.
            if (pks.Any())
            {
                pks = ", PRIMARY KEY (" + pks + ")";
            }
            var strCommand = "CREATE COLUMN TABLE " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " (" + cols + pks + ")";
            return new Tuple<string, List<TableAdapterField>>(strCommand, new List<TableAdapterField>());
        }

        /// <summary>
        /// Puts all adapter columns, and the key clause when there are keys, into one ADD list.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetAlterTableCommand(TableAdapter tableAdapter)
        {
            Func<TableAdapterField, string> createSequenceDefault = s => s.Identity ? "GENERATED BY DEFAULT AS IDENTITY" : string.Empty;
            var cols = string.Join(",", tableAdapter.Collumns.Select(colum => "\"" + colum.Name + "\"" + " " + GetCreateFieldType(colum) + " " + createSequenceDefault.Invoke(colum)));
            var pks = string.Join(",", tableAdapter.Collumns.Where(c => c.Key).Select(colum => "\"" + colum.Name + "\""));

            if (pks.Any())
            {
                pks = ", PRIMARY KEY (" + pks + ")";
            }
            var strCommand = "ALTER TABLE " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " ADD (" + cols + pks + ")";
            return new Tuple<string, List<TableAdapterField>>(strCommand, new List<TableAdapterField>());
        }

        /// <summary>
        /// Maps a DbType to a column type text. Character types use Size and decimal-like types use
        /// Precision and Scale. A type not listed gives null, which concatenates as nothing.
        /// </summary>
        private string GetCreateFieldType(TableAdapterField tableAdapterField)
        {
            string value = null;

            switch (tableAdapterField.DbType)
            {
                case DbType.AnsiString:
                    value = " VARCHAR (" + tableAdapterField.Size + ")";
                    break;
                case DbType.AnsiStringFixedLength:
                    value = " CHAR (" + tableAdapterField.Size + ")";
                    break;
                case DbType.String:
                    value = " NVARCHAR (" + tableAdapterField.Size + ")";
                    break;
                case DbType.StringFixedLength:
                    value = " Char (" + tableAdapterField.Size + ")";
                    break;
                case DbType.Boolean:
                    value = " TINYINT ";
                    break;
                case DbType.Binary:
                    value = " BLOB";
                    break;
                case DbType.Byte:
                    value = " TINYINT ";
                    break;
                case DbType.Currency:
                    value = " MONEY (" + tableAdapterField.Precision + ", " + tableAdapterField.Scale + ")";
                    break;
                case DbType.Date:
                    value = " DATE ";
                    break;
                case DbType.DateTime:
                    value = " TIMESTAMP ";
                    break;
                case DbType.DateTime2:
                    value = " TIMESTAMP ";
                    break;
                case DbType.DateTimeOffset:
                    value = " TIMESTAMP ";
                    break;
                case DbType.Decimal:
                    value = " DECIMAL (" + tableAdapterField.Precision + ", " + tableAdapterField.Scale + ")";
                    break;
                case DbType.Double:
                    value = " DOUBLE ";
                    break;
                case DbType.Guid:
                    value = " uniqueidentifier ";
                    break;
                case DbType.Int16:
                    value = " smallint ";
                    break;
                case DbType.Int32:
                    value = " int ";
                    break;
                case DbType.Int64:
                    value = " BigInt ";
                    break;
                case DbType.Object:
                    value = " VarBinary(MAX) ";
                    break;
                case DbType.SByte:
                    value = " TINYINT ";
                    break;
                case DbType.Single:
                    value = " DECIMAL (" + tableAdapterField.Precision + ", " + tableAdapterField.Scale + ")";
                    break;
                case DbType.Time:
                    value = " DateTime ";
                    break;
                case DbType.UInt16:
                    value = " SMALLINT  ";
                    break;
                case DbType.UInt32:
                    value = " INT ";
                    break;
                case DbType.UInt64:
                    value = " BIGINT ";
                    break;
                case DbType.VarNumeric:
                    value = " BIGINT ";
                    break;
                case DbType.Xml:
                    value = " XML ";
                    break;
            }

            return value;
        }

        /// <summary>
        /// Writes one "( "col" = ?)" per key field, joined by AND, and adds each key to the
        /// caller's list in the same order. For example, keys Id and Line give ( "Id" = ?) AND (
        /// "Line" = ?).
        /// </summary>
        private string GetWhereCommand(TableAdapter tableAdapter, ref List<TableAdapterField> parameters)
        {
            StringBuilder where = new StringBuilder();
            for (int i = 0; i <= tableAdapter.KeyFields.Count - 1; i++)
            {
                where.Append(where.Length > 0 ? " AND " : " ");
                where.AppendFormat("( {0} = ?)", SetQuote(tableAdapter.KeyFields[i].Name));
                parameters.Add(tableAdapter.KeyFields[i]);
            }
            where.Insert(0, " WHERE \n");
            return where.ToString();
        }

        /// <summary>
        /// Only the key fields bind values, in the order GetWhereCommand writes them.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetDeleteCommand(TableAdapter tableAdapter)
        {
            var parameters = new List<TableAdapterField>();
            var sqlStr = new StringBuilder();
            sqlStr.AppendLine(" DELETE FROM " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " ");
            sqlStr.AppendLine(GetWhereCommand(tableAdapter, ref parameters));
            return new Tuple<string, List<TableAdapterField>>(sqlStr.ToString(), GetParameters(parameters));
        }

        /// <summary>
        /// Copies each field into a new parameter, so later changes do not reach the adapter's
        /// columns. Booleans become Int16, and a null value becomes DBNull.Value so it is bound as
        /// SQL NULL.
        /// </summary>
        private List<TableAdapterField> GetParameters(IEnumerable<TableAdapterField> columns)
        {
            List<TableAdapterField> paramaters = columns.Select(column => new TableAdapterField
            {
                Name = column.Name,
                DbType = column.DbType == DbType.Boolean ? DbType.Int16 : column.DbType,
                Value = column.Value ?? DBNull.Value
            }).ToList();
            return paramaters;
        }


        public Tuple<string, List<TableAdapterField>> GetSelectCommand(TableQuery tableAdapter)
        {
            return GetSelectStatment(tableAdapter);
        }

        /// <summary>
        /// An empty schema name gives only the quoted table name.
        /// </summary>
        public string MakeFullTableName(string dbName, string tableName)
        {
            return string.IsNullOrEmpty(dbName) ? SetQuote(tableName) : SetQuote(dbName) + "." + SetQuote(tableName);
        }
        /// <summary>
        /// An empty schema name gives the procedure name as passed, without quotes.
        /// </summary>
        public string MakeFullProcedureName(string dbName, string procedureName)
        {
            return string.IsNullOrEmpty(dbName) ? procedureName : SetQuote(dbName) + "." + SetQuote(procedureName);
        }


        /// <summary>
        /// Wraps the name in double quotes so HANA keeps its case as written.
        /// </summary>
        public string SetQuote(string pName)
        {
            return '"' + pName + '"';
        }

        /// <summary>
        /// Uses named :Name markers in column order. For example, columns A and B give CALL "S"."P"
        /// (:A, :B ).
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetExecute(StoredProcedure storedProcedure)
        {
            var str = new StringBuilder();
            var last = storedProcedure.Collumns.LastOrDefault();
            foreach (var item in storedProcedure.Collumns)
            {
                // The last column is found by reference, so it is the only one written without a
                // trailing comma.
                var isLastitem = ReferenceEquals(item, last);
                str.AppendFormat(":{0}{1} ", item.Name, isLastitem ? "" : ",");
            }
            return new Tuple<string, List<TableAdapterField>>(string.Format("CALL {0} ({1})", MakeFullProcedureName(storedProcedure.DBName, storedProcedure.ProcedureName), str), GetParameters(storedProcedure.Collumns));
        }

        public Tuple<string, List<TableAdapterField>> DropFunctionCommand(StoredProcedure storedProcedure)
        {
            return new Tuple<string, List<TableAdapterField>>("DROP FUNCTION \"" + storedProcedure.DBName + "\".\"" + storedProcedure.ProcedureName + "\"", new List<TableAdapterField>());
        }
        public Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(StoredProcedure storedProcedure)
        {
            return ExistsFunctionCommand(storedProcedure.DBName, storedProcedure.ProcedureName);
        }

        public Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(string dbName, string procedureName)
        {
            // Same lookup as for procedures, but against the functions catalog view.
            var strQyerySql = "Select Count(1) From functions Where SCHEMA_NAME = ? And Function_Name = ?";
            return new Tuple<string, List<TableAdapterField>>(strQyerySql, new List<TableAdapterField>() { new TableAdapterField { Name = "DBName", Value = dbName }, new TableAdapterField { Name = "FunctionName", Value = procedureName } });
        }

        public Tuple<string, List<TableAdapterField>> DropTableCommand(string dbName, string pTableName)
        {
            // Both the schema and the table name are quoted, and the command has no parameters.
            return new Tuple<string, List<TableAdapterField>>("DROP TABLE \"" + dbName + "\".\"" + pTableName + "\"", new List<TableAdapterField>());
        }
    }
}
