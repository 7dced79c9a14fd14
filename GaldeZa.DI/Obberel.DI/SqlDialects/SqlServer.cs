/*
 * Builds SQL Server command text, each paired with its parameter list as a Tuple, from
 * TableAdapter, TableQuery and StoredProcedure objects. A select is built recursively through
 * inner queries and joins, and each condition compared to a value adds a QueryParam to the shared
 * Parameters collection. GetSelectStatment resets that collection before building and turns it
 * into parameter fields through GetDataParameter afterwards, so conditions built outside a select
 * entry point keep adding to the previous set until the next reset. Insert, update and delete are
 * built from the adapter's columns and key fields, and the existence checks query
 * INFORMATION_SCHEMA and the sys views. Every identifier goes through SetQuote, and names in
 * another database get the Catalog prefix.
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
    /// <summary>
    /// Gerador de SQL do SQL Server, no molde do gerador do Hana (SqlHanaScriptGenerator): nomes entre colchetes,
    /// parâmetros nomeados (@Nome), TOP no lugar de LIMIT, tabelas de outro banco como [Banco].[dbo].[Tabela].
    /// </summary>
    public class SqlServer : ISqlQueryGenerator
    {
        /// <summary>
        /// Holds the conditions of the statement being built that are bound to values.
        /// GetParamFieldName reads it to keep parameter names unique, and the instance carries it
        /// from one call to the next.
        /// </summary>
        private WhereCollection Parameters { get; set; } = new WhereCollection();

        public bool SupportMultipleStatementByCommand => true;

        public string GetDateServerCommnad() => "SELECT GETDATE()";

        public string GetLastInsertIdCommand(TableAdapter tableAdapter) => "SELECT @@IDENTITY";

        #region Select

        public Tuple<string, List<TableAdapterField>> GetSelectCommand(TableAdapter tableAdapter)
        {
            return GetSelectStatment(new TableQuery(tableAdapter, true));
        }

        public Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery tableQuery)
        {
            // Reset first so that parameters from an earlier statement are not returned with this
            // one.
            Parameters = new WhereCollection();
            var sql = GetSelectStringBuilder(tableQuery).ToString();
            // Parameters is read only after the text is built, because building the conditions is
            // what fills it.
            return new Tuple<string, List<TableAdapterField>>(sql, Parameters.Select(GetDataParameter).ToList());
        }

        /// <summary>
        /// Pages a query. The query becomes a subselect with a ROW_NUMBER column ordered by pField,
        /// and the outer query keeps the numbers from pStart to pEnd. For pStart 11, pEnd 20 and
        /// pPageIdName RowId, the result ends with WHERE [RowId] BETWEEN 11 AND 20 ORDER BY [RowId]
        /// ASC, which gives rows 11 to 20, both ends included.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetSelectStatment(TableQuery pQuery, string pPageIdName, int pStart, int pEnd, string pField, eOrder pOrder)
        {
            Parameters = new WhereCollection();
            // First throws when no field of the query is named pField.
            var orderBy = GetOrderBy(new List<OrderBy> { new OrderBy(new QueryParam(pQuery.Fields.First(c => c.Name == pField)), pOrder) });
            // The row number is added as a value field, so GetFieldsResult writes its text
            // unquoted, as ROW_NUMBER() OVER (...) AS [RowId]. The field stays in the caller's
            // pQuery.Fields after the call.
            pQuery.Fields.Add(new TableAdapterField { Name = pPageIdName, FieldType = eFieldType.eValueField, Value = string.Format("ROW_NUMBER() OVER ({0})", orderBy) });
            var sql = string.Format("SELECT T0Limit.* FROM ( {0} ) AS T0Limit WHERE {1} BETWEEN {2} AND {3} ORDER BY {1} ASC", GetSelectStringBuilder(pQuery), SetQuote(pPageIdName), pStart, pEnd);
            return new Tuple<string, List<TableAdapterField>>(sql, Parameters.Select(GetDataParameter).ToList());
        }

        private StringBuilder GetSelectStringBuilder(TableQuery pQuery)
        {
            // The aliases must be filled in before the field list and the conditions are written,
            // or fields without a table alias would stay unqualified.
            SetAliasName(pQuery);
            var result = new StringBuilder();
            result.AppendLine("  SELECT ");
            if (pQuery.Distinct) result.AppendLine(" DISTINCT ");
            // A Top of 0 writes TOP 0, and any negative Top leaves the clause out.
            if (pQuery.Top >= 0) result.AppendFormat(" TOP {0} ", pQuery.Top);
            result.Append(GetFieldsResult(pQuery.Fields.ToList(), pQuery.Fields.AllFields));
            result.Append("  FROM ");
            // When a query has both a table name and inner queries, both are appended after FROM.
            if (!string.IsNullOrEmpty(pQuery.TableName))
                result.Append(GetTableName(pQuery.DbName, pQuery.TableName, pQuery.Alias));
            if (pQuery.InternalQuery != null && pQuery.InternalQuery.Count > 0)
            {
                result.Append(" ( ");
                // Each inner query is built by this same method, and every one after the first is
                // prefixed by its union type. Only UNION ALL is accepted, and GetUnionType throws
                // on any other type.
                for (var i = 0; i < pQuery.InternalQuery.Count; i++)
                    result.Append((i > 0 ? GetUnionType(pQuery.InternalQuery[i].Union) : string.Empty) + GetSelectStringBuilder(pQuery.InternalQuery[i]));
                result.Append(" ) " + pQuery.Alias);
            }
            foreach (var join in pQuery.Joins ?? new List<Join>())
                result.Append(GetInnerJoin(join));
            // GetWhere and GetOrderBy give empty text when there is nothing to write, so these
            // lines then add only line breaks.
            result.AppendLine(GetWhere(pQuery.Wheres).ToString());
            result.AppendLine(GetOrderBy(pQuery.OrderBy).ToString());
            return result;
        }

        private void SetAliasName(TableQuery tableQuery)
        {
            // Without a query alias nothing is filled in. Otherwise the alias goes to each result
            // field without a TableAlias and to each condition in Where without an AliasTableName.
            if (string.IsNullOrEmpty(tableQuery.Alias)) return;
            foreach (var field in tableQuery.Fields.Where(f => string.IsNullOrEmpty(f.TableAlias) && f.FieldType == eFieldType.eResult))
                field.TableAlias = tableQuery.Alias;
            foreach (var param in tableQuery.Where.Where(p => string.IsNullOrEmpty(p.AliasTableName)))
                param.AliasTableName = tableQuery.Alias;
        }

        /// <summary>
        /// Once the builder holds text, each field is prefixed with a comma. A result field becomes
        /// a column reference. Any other field that is neither numeric nor a value field becomes a
        /// quoted literal with single quotes doubled, so the value O'Brien with alias Nome gives
        /// 'O''Brien' AS [Nome]. Numeric and value fields are written as raw invariant-culture
        /// text, so 1.5 gives 1.5.
        /// </summary>
        private string GetFieldsResult(List<TableAdapterField> pFields, bool allFields)
        {
            var result = new StringBuilder();
            foreach (var f in pFields)
            {
                result.AppendFormat("\t{0} ", result.Length > 0 ? "," : "");
                if (f.FieldType == eFieldType.eResult)
                    result.Append(GetFieldName(f.TableAlias, f.Name, f.Alias));
                else if (!f.DbTypeIsNumeric() && f.FieldType != eFieldType.eValueField)
                    result.AppendFormat("'{0}' AS {1}", Convert.ToString(f.Value, CultureInfo.InvariantCulture).Replace("'", "''"), SetQuote(f.Alias ?? f.Name));
                else
                    result.AppendFormat("{0} AS {1}", Convert.ToString(f.Value, CultureInfo.InvariantCulture), SetQuote(f.Alias ?? f.Name));
                result.AppendLine();
            }
            // The star is written only when there are no fields and AllFields is set. With no
            // fields and no AllFields, nothing is written between SELECT and FROM.
            if (pFields.Count == 0 && allFields)
                result.AppendLine(" * ");
            return result.ToString();
        }

        private string GetInnerJoin(Join pJoin)
        {
            // A join with fields becomes a parenthesized subselect, and its parameters go into the
            // same Parameters collection. A join without fields is the plain table, so
            // SetAliasName has to be called here, since GetSelectStringBuilder is not called for
            // it.
            var result = new StringBuilder(GetJoinRelationShip(pJoin.RelationShip));
            var query = pJoin.TableQuery;
            if (query.Fields.Count > 0)
                result.AppendFormat("( {0} ) {1}", GetSelectStringBuilder(query), query.Alias);
            else
            {
                SetAliasName(query);
                result.AppendFormat("{0} ", GetTableName(query.DbName, query.TableName, query.Alias));
            }
            result.Append(GetJoinOn(pJoin.On));
            return result.ToString();
        }

        private static string GetJoinRelationShip(eJoinRelationShip relationShip)
        {
            switch (relationShip)
            {
                case eJoinRelationShip.ejrInnerJoin: return " INNER JOIN ";
                case eJoinRelationShip.ejrLeftJoin: return " LEFT JOIN ";
                case eJoinRelationShip.ejrOuterJoin: return " FULL OUTER JOIN ";
                // Any relationship other than inner, left or full outer throws.
                default: throw new NotSupportedException(relationShip.ToString());
            }
        }

        private static string GetUnionType(eUnionType unionType)
        {
            if (unionType == eUnionType.eutAll) return " UNION ALL ";
            throw new NotSupportedException(unionType.ToString());
        }

        private string GetJoinOn(WhereCollection pOn)
        {
            // The first ON condition gets no AND or OR before it, and each later one is prefixed
            // by its own Relationship. With no conditions, no ON clause is written.
            var result = new StringBuilder();
            foreach (var queryParam in pOn)
                result.AppendFormat("\t{0}\n", GetConditionFieldName(queryParam, result.Length > 0));
            return result.Length > 0 ? " ON " + result : string.Empty;
        }

        /// <summary>
        /// Each WhereCollection that is not empty becomes one parenthesized group. From the second
        /// group on, a group is joined to the previous one by its own Relation, and the first
        /// group's Relation is not used. Groups A and B, with B.Relation set to erOr, give WHERE (
        /// A ) OR ( B ).
        /// </summary>
        private StringBuilder GetWhere(IEnumerable<WhereCollection> pWhere)
        {
            var result = new StringBuilder();
            foreach (var w in pWhere.Where(w => !w.IsEmpty()))
            {
                if (result.Length > 0)
                    result.Append(GetRelationShip(w.Relation));
                var where = new StringBuilder();
                foreach (var param in w)
                    where.AppendFormat(where.Length > 0 ? "\n\t{0}" : "\t{0}", GetConditionFieldName(param, where.Length > 0));
                result.AppendFormat("( {0} )", where);
            }
            if (result.Length > 0)
                result.Insert(0, " WHERE \n");
            return result;
        }

        private string GetOrderBy(IEnumerable<OrderBy> pOrder)
        {
            var result = new StringBuilder();
            // An order that is neither eoASC nor eoDESC writes no direction, which leaves the
            // database default.
            foreach (var o in pOrder)
                result.AppendFormat("\t{0} {1} {2}\n", result.Length > 0 ? "," : "", GetFieldName(o.Field.AliasTableName, o.Field.FieldName, string.Empty), o.Order == eOrder.eoDESC ? " DESC " : o.Order == eOrder.eoASC ? " ASC " : "");
            return result.Length > 0 ? " ORDER BY \n" + result : string.Empty;
        }

        public string GetTableName(string dbName, string tableName, string aliasName)
        {
            // An empty alias leaves a trailing space after the table name.
            return MakeFullTableName(dbName, tableName) + " " + aliasName;
        }

        public string GetFieldName(string tableAlias, string fieldName, string fieldAlias)
        {
            // For example, ("T0", "Nome", "N") gives [T0].[Nome] AS [N], and empty alias arguments
            // drop the prefix or the AS part.
            var alias = string.IsNullOrEmpty(fieldAlias) ? string.Empty : " AS " + SetQuote(fieldAlias);
            var table = string.IsNullOrEmpty(tableAlias) ? string.Empty : SetQuote(tableAlias) + ".";
            return table + SetQuote(fieldName) + alias;
        }

        #endregion

        #region Condições

        /// <summary>
        /// pRelationShip tells whether this is not the first condition, and only then is the AND or
        /// OR written. When Value1Column is set, the right side is another column. Otherwise it is
        /// one or more parameters added to Parameters.
        /// </summary>
        public string GetConditionFieldName(QueryParam pQueryParam, bool pRelationShip)
        {
            var result = new StringBuilder();
            if (pRelationShip)
                result.Append(GetRelationShip(pQueryParam.Relationship));
            result.Append(GetFieldName(pQueryParam.AliasTableName, pQueryParam.FieldName, string.Empty));
            result.Append(GetCondition(pQueryParam.Condition));
            result.Append(pQueryParam.Value1Column != null ? GetConditionValueByColumn(pQueryParam) : GetConditionValueByParam(pQueryParam));
            return result.ToString();
        }

        /// <summary>
        /// A comparison between columns adds no parameters, and BETWEEN takes its upper bound from
        /// Value2Column.
        /// </summary>
        private string GetConditionValueByColumn(QueryParam pQueryParam)
        {
            var value1 = GetFieldName(pQueryParam.Value1Column.AliasTableName, pQueryParam.Value1Column.FieldName, string.Empty);
            switch (pQueryParam.Condition)
            {
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:
                    return value1 + GetRelationShip(eRelationship.erAnd) + GetFieldName(pQueryParam.Value2Column.AliasTableName, pQueryParam.Value2Column.FieldName, string.Empty);
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    return string.Empty;
                default:
                    return value1;
            }
        }

        private string GetConditionValueByParam(QueryParam pQueryParam)
        {
            var name = GetParamFieldName(pQueryParam.FieldName);
            switch (pQueryParam.Condition)
            {
                case eCondition.ecBetween:
                case eCondition.ecNotBetween:
                    AddNewParamToParameters(name + "1", pQueryParam, false);
                    AddNewParamToParameters(name + "2", pQueryParam, true);
                    // For the field Data this writes @Data1 AND @Data2. Data2 gets Value2 copied
                    // into Value1, so GetDataParameter reads both bounds from Value1.
                    return "@" + name + "1" + GetRelationShip(eRelationship.erAnd) + "@" + name + "2";
                case eCondition.ecIsNull:
                case eCondition.ecNotNull:
                    return string.Empty;
                case eCondition.ecIn:
                case eCondition.ecNotIn:
                    // A string is taken as one value even though it is IEnumerable. A null Value1
                    // gives a single null value, which is sent as DBNull.
                    var values = (pQueryParam.Value1 is string ? null : pQueryParam.Value1 as IEnumerable)?.Cast<object>().ToArray() ?? new[] { pQueryParam.Value1 };
                    // An empty list gives a subselect that returns no rows. IN then matches
                    // nothing and NOT IN matches every row, and no parameters are added.
                    if (values.Length == 0)
                        return "(SELECT " + GetFieldName(pQueryParam.AliasTableName, pQueryParam.FieldName, string.Empty) + " WHERE 1 = 0)";
                    var names = new List<string>();
                    // One parameter is added for each value, named from the base name and the
                    // value's index, and the names are joined into the IN list.
                    for (var i = 0; i < values.Length; i++)
                    {
                        var paramName = "{0}_{1}".Fmt(name, i);
                        Parameters.Add(new QueryParam(pQueryParam) { FieldName = paramName, Value1 = values[i] });
                        names.Add("@" + paramName);
                    }
                    return "(" + string.Join(",", names) + ")";
                default:
                    AddNewParamToParameters(name, pQueryParam, false);
                    return "@" + name;
            }
        }

        private void AddNewParamToParameters(string pParamName, QueryParam pQueryParam, bool pValue2)
        {
            var param = new QueryParam(pQueryParam) { FieldName = pParamName };
            if (pValue2)
                param.Value1 = param.Value2;
            Parameters.Add(param);
        }

        /// <summary>
        /// Suffixes _1, _2 and so on are tried while any existing parameter name starts with the
        /// candidate, ignoring case. With Codigo and Codigo_1 already taken, Codigo matches and
        /// Codigo_1 matches, so the result is Codigo_2. A prefix is enough to block a name, so an
        /// existing CodigoPai also pushes Codigo to Codigo_1.
        /// </summary>
        private string GetParamFieldName(string pFieldName)
        {
            var name = pFieldName;
            for (var i = 1; Parameters.Exists(p => p.FieldName.StartsWith(name, StringComparison.OrdinalIgnoreCase)); i++)
                name = pFieldName + "_" + i.ToString(CultureInfo.InvariantCulture);
            return name;
        }

        /// <summary>
        /// The LIKE conditions get their wildcards here and not in the SQL text. With Value1 set to
        /// abc, ecLikeStart gives abc%, ecLikeEnd gives %abc, and ecLike or ecNotLike give %abc%.
        /// </summary>
        public TableAdapterField GetDataParameter(QueryParam pQueryParam)
        {
            object value;
            switch (pQueryParam.Condition)
            {
                case eCondition.ecLikeStart:
                    value = pQueryParam.Value1 + "%";
                    break;
                case eCondition.ecLikeEnd:
                    value = "%" + pQueryParam.Value1;
                    break;
                case eCondition.ecLike:
                case eCondition.ecNotLike:
                    value = "%" + pQueryParam.Value1 + "%";
                    break;
                default:
                    value = pQueryParam.Value1;
                    break;
            }
            return new TableAdapterField { Name = pQueryParam.FieldName, DbType = pQueryParam.DbType, Value = ParameterValue(value) };
        }

        /// <summary>Enumerados vão ao banco como o seu número.</summary>
        private static object ParameterValue(object value)
        {
            // A null becomes DBNull.Value, so the parameter is sent as SQL NULL.
            return value is Enum ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : value ?? DBNull.Value;
        }

        public string GetCondition(eCondition condition)
        {
            // The three LIKE conditions share the same operator, and the pattern set in
            // GetDataParameter tells them apart. An unknown condition gives empty text.
            switch (condition)
            {
                case eCondition.ecEqual: return " = ";
                case eCondition.ecGraterThan: return " > ";
                case eCondition.ecLessThan: return " < ";
                case eCondition.ecGraterEqual: return " >= ";
                case eCondition.ecLessEqual: return " <= ";
                case eCondition.ecNotEqual: return " <> ";
                case eCondition.ecLike:
                case eCondition.ecLikeStart:
                case eCondition.ecLikeEnd: return " LIKE ";
                case eCondition.ecNotLike: return " NOT LIKE ";
                case eCondition.ecBetween: return " BETWEEN ";
                case eCondition.ecNotBetween: return " NOT BETWEEN ";
                case eCondition.ecIsNull: return " IS NULL ";
                case eCondition.ecNotNull: return " IS NOT NULL ";
                case eCondition.ecIn: return " IN ";
                case eCondition.ecNotIn: return " NOT IN ";
                default: return string.Empty;
            }
        }

        public string GetRelationShip(eRelationship relationship)
        {
            switch (relationship)
            {
                case eRelationship.erAnd: return " AND ";
                case eRelationship.erOr: return " OR ";
                default: return string.Empty;
            }
        }

        #endregion

        #region Insert, update, delete

        /// <summary>
        /// Only columns that are not identity and whose Value is not null are inserted, so a null
        /// column is left to the table default. With no such column the method throws. Each
        /// parameter is named after its column with an @ and without quoting.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetInsertCommand(TableAdapter tableAdapter)
        {
            var columns = tableAdapter.Collumns.Where(p => !p.Identity && p.Value != null).ToList();
            if (columns.Count == 0)
                throw new Exception(string.Format("Não há campos definidos para o objeto [{0}]", tableAdapter));
            var sql = new StringBuilder();
            sql.AppendLine(" INSERT INTO " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " ( ");
            sql.AppendLine("     " + string.Join("\n   , ", columns.Select(c => SetQuote(c.Name))));
            sql.AppendLine(") VALUES (");
            sql.AppendLine("     " + string.Join("\n   , ", columns.Select(c => "@" + c.Name)));
            sql.AppendLine(") ");
            return new Tuple<string, List<TableAdapterField>>(sql.ToString(), GetParameters(columns));
        }

        public Tuple<string, List<TableAdapterField>> GetUpdateCommand(TableAdapter tableAdapter)
        {
            // Every column that is neither key nor identity is set, including null ones, which
            // become SQL NULL. With no such column the method returns null, so callers must check
            // for it.
            var columns = tableAdapter.Collumns.Where(p => !p.Key && !p.Identity).ToList();
            if (columns.Count == 0)
                return null;
            // The SET columns come first in the list, and GetWhereCommand then appends the key
            // fields.
            var parameters = new List<TableAdapterField>(columns);
            var sql = new StringBuilder();
            sql.AppendLine(" UPDATE " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " SET ");
            sql.AppendLine("     " + string.Join("\n   , ", columns.Select(c => SetQuote(c.Name) + " = @" + c.Name)));
            sql.AppendLine(GetWhereCommand(tableAdapter, parameters));
            return new Tuple<string, List<TableAdapterField>>(sql.ToString(), GetParameters(parameters));
        }

        public Tuple<string, List<TableAdapterField>> GetDeleteCommand(TableAdapter tableAdapter)
        {
            var parameters = new List<TableAdapterField>();
            // Only the key fields become parameters.
            var sql = " DELETE FROM " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " \n" + GetWhereCommand(tableAdapter, parameters);
            return new Tuple<string, List<TableAdapterField>>(sql, GetParameters(parameters));
        }

        private string GetWhereCommand(TableAdapter tableAdapter, List<TableAdapterField> parameters)
        {
            var keys = tableAdapter.KeyFields;
            if (keys.Count == 0)
                throw new Exception(string.Format("Não há chave primária definida para o objeto [{0}]", tableAdapter));
            parameters.AddRange(keys);
            return " WHERE \n " + string.Join(" AND ", keys.Select(k => "( " + SetQuote(k.Name) + " = @" + k.Name + ")"));
        }

        private static List<TableAdapterField> GetParameters(IEnumerable<TableAdapterField> columns)
        {
            // The values are copied into new fields, so the adapter's own fields keep their
            // values, with enums and nulls converted.
            return columns.Select(c => new TableAdapterField { Name = c.Name, DbType = c.DbType, Value = ParameterValue(c.Value) }).ToList();
        }

        #endregion

        #region Tabelas

        /// <summary>
        /// The key fields become a constraint named after the table, so a table Cliente with key Id
        /// ends in CONSTRAINT [PK_Cliente] PRIMARY KEY ([Id]). The list of parameters is always
        /// empty.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetCreateCommand(TableAdapter tableAdapter)
        {
            var cols = string.Join(", ", tableAdapter.Collumns.Select(GetColumnDefinition));
            var pks = string.Join(", ", tableAdapter.KeyFields.Select(c => SetQuote(c.Name)));
            if (pks.Length > 0)
                pks = ", CONSTRAINT " + SetQuote("PK_" + tableAdapter.TableName) + " PRIMARY KEY (" + pks + ")";
            var sql = "CREATE TABLE " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " (" + cols + pks + ")";
            return new Tuple<string, List<TableAdapterField>>(sql, new List<TableAdapterField>());
        }

        /// <summary>
        /// Every column of the adapter is added. DataBaseAdapter therefore passes a copy that holds
        /// only the missing columns, built by TableWith.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetAlterTableCommand(TableAdapter tableAdapter)
        {
            var cols = string.Join(", ", tableAdapter.Collumns.Select(GetColumnDefinition));
            var sql = "ALTER TABLE " + MakeFullTableName(tableAdapter.DBName, tableAdapter.TableName) + " ADD " + cols;
            return new Tuple<string, List<TableAdapterField>>(sql, new List<TableAdapterField>());
        }

        private string GetColumnDefinition(TableAdapterField field)
        {
            // Key, identity and NotNull fields are NOT NULL, and every other field is NULL. An
            // identity starts at 1 and grows by 1.
            return SetQuote(field.Name) + " " + GetCreateFieldType(field) + (field.Identity ? " IDENTITY(1,1)" : string.Empty) + (field.Key || field.Identity || field.NotNull ? " NOT NULL" : " NULL");
        }

        private static string GetCreateFieldType(TableAdapterField field)
        {
            // Only a Size from 1 to 4000 is written as given, for all four string types. A Size of
            // 60 with DbType.String gives NVARCHAR(60), while 0 or 5000 give NVARCHAR(MAX).
            var size = field.Size > 0 && field.Size <= 4000 ? field.Size.ToString(CultureInfo.InvariantCulture) : "MAX";
            switch (field.DbType)
            {
                case DbType.AnsiString: return "VARCHAR(" + size + ")";
                case DbType.AnsiStringFixedLength: return "CHAR(" + size + ")";
                case DbType.String: return "NVARCHAR(" + size + ")";
                case DbType.StringFixedLength: return "NCHAR(" + size + ")";
                case DbType.Boolean: return "BIT";
                case DbType.Binary:
                case DbType.Object: return "VARBINARY(MAX)";
                case DbType.Byte:
                case DbType.SByte: return "TINYINT";
                case DbType.Int16:
                case DbType.UInt16: return "SMALLINT";
                case DbType.Int32:
                case DbType.UInt32: return "INT";
                case DbType.Int64:
                case DbType.UInt64:
                case DbType.VarNumeric: return "BIGINT";
                case DbType.Currency:
                case DbType.Decimal:
                // Single is also written as DECIMAL, with the field's Precision and Scale.
                case DbType.Single: return "DECIMAL(" + field.Precision + ", " + field.Scale + ")";
                case DbType.Double: return "FLOAT";
                case DbType.Date: return "DATE";
                case DbType.Time: return "TIME";
                case DbType.DateTime:
                case DbType.DateTime2: return "DATETIME";
                case DbType.DateTimeOffset: return "DATETIMEOFFSET";
                case DbType.Guid: return "UNIQUEIDENTIFIER";
                case DbType.Xml: return "XML";
                // Any other DbType throws NotSupportedException.
                default: throw new NotSupportedException(field.DbType.ToString());
            }
        }

        public Tuple<string, List<TableAdapterField>> ExistsTable(string dbName, string tableName)
        {
            // Only the table name is matched, in any schema. The Catalog prefix reads the catalog
            // of another database, and the name is bound as a parameter.
            return Command("SELECT COUNT(1) FROM " + Catalog(dbName) + "INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName", Param("TableName", tableName));
        }

        public Tuple<string, List<TableAdapterField>> TableNamesCommand(string dbName)
        {
            return Command("SELECT TABLE_NAME FROM " + Catalog(dbName) + "INFORMATION_SCHEMA.TABLES");
        }

        public Tuple<string, List<TableAdapterField>> ColumnsNamesCommand(string dbName, string tableName = null)
        {
            var sql = "SELECT TABLE_NAME, COLUMN_NAME FROM " + Catalog(dbName) + "INFORMATION_SCHEMA.COLUMNS";
            return string.IsNullOrEmpty(tableName) ? Command(sql) : Command(sql + " WHERE TABLE_NAME = @TableName", Param("TableName", tableName));
        }

        public Tuple<string, List<TableAdapterField>> ExistsColumnCommand(string dbName, string tableName, string fieldName)
        {
            return Command("SELECT COUNT(COLUMN_NAME) FROM " + Catalog(dbName) + "INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName AND COLUMN_NAME = @FieldName", Param("TableName", tableName), Param("FieldName", fieldName));
        }

        public Tuple<string, List<TableAdapterField>> DropTableCommand(string dbName, string pTableName)
        {
            return Command("DROP TABLE " + MakeFullTableName(dbName, pTableName));
        }

        #endregion

        #region Procedures

        /// <summary>
        /// The parameters are passed by position, in the order of Collumns, so that order has to
        /// match the procedure's own parameters.
        /// </summary>
        public Tuple<string, List<TableAdapterField>> GetExecute(StoredProcedure storedProcedure)
        {
            var parameters = storedProcedure.Collumns.Select(c => "@" + c.Name);
            var sql = "EXEC " + MakeFullProcedureName(storedProcedure.DBName, storedProcedure.ProcedureName) + " " + string.Join(", ", parameters);
            return new Tuple<string, List<TableAdapterField>>(sql, GetParameters(storedProcedure.Collumns));
        }

        public Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(StoredProcedure storedProcedure)
        {
            return ExistsProcedureCommand(storedProcedure.DBName, storedProcedure.ProcedureName);
        }

        public Tuple<string, List<TableAdapterField>> ExistsProcedureCommand(string dbName, string procedureName)
        {
            return Command("SELECT COUNT(1) FROM " + Catalog(dbName) + "sys.procedures WHERE name = @ProcedureName", Param("ProcedureName", procedureName));
        }

        public Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(StoredProcedure storedProcedure)
        {
            return ExistsFunctionCommand(storedProcedure.DBName, storedProcedure.ProcedureName);
        }

        public Tuple<string, List<TableAdapterField>> ExistsFunctionCommand(string dbName, string procedureName)
        {
            // FN, IF and TF are the sys.objects types for scalar, inline table-valued and
            // table-valued SQL functions.
            return Command("SELECT COUNT(1) FROM " + Catalog(dbName) + "sys.objects WHERE type IN ('FN', 'IF', 'TF') AND name = @FunctionName", Param("FunctionName", procedureName));
        }

        // DROP PROCEDURE e DROP FUNCTION não aceitam o nome do banco: rodam no banco da conexão.
        public Tuple<string, List<TableAdapterField>> DropProcedureCommand(StoredProcedure storedProcedure)
        {
            return Command("DROP PROCEDURE [dbo]." + SetQuote(storedProcedure.ProcedureName));
        }

        public Tuple<string, List<TableAdapterField>> DropFunctionCommand(StoredProcedure storedProcedure)
        {
            return Command("DROP FUNCTION [dbo]." + SetQuote(storedProcedure.ProcedureName));
        }

        #endregion

        public string MakeFullTableName(string dbName, string tableName)
        {
            return Catalog(dbName) + "[dbo]." + SetQuote(tableName);
        }

        public string MakeFullProcedureName(string dbName, string procedureName)
        {
            // Procedures are qualified the same way as tables, as [Banco].[dbo].[Nome].
            return MakeFullTableName(dbName, procedureName);
        }

        public string SetQuote(string pName)
        {
            // A closing bracket in the name is doubled, so it stays inside one identifier: a]b
            // gives [a]]b]. A null name gives [].
            return "[" + pName?.Replace("]", "]]") + "]";
        }

        private string Catalog(string dbName)
        {
            // Without a database name, the current database of the connection is used.
            return string.IsNullOrEmpty(dbName) ? string.Empty : SetQuote(dbName) + ".";
        }

        private static TableAdapterField Param(string name, string value)
        {
            // Parameters built here are always sent as DbType.String.
            return new TableAdapterField { Name = name, DbType = DbType.String, Value = value };
        }

        private static Tuple<string, List<TableAdapterField>> Command(string sql, params TableAdapterField[] parameters)
        {
            return new Tuple<string, List<TableAdapterField>>(sql, parameters.ToList());
        }
    }
}
