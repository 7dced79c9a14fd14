/*
 * Reads the per-line tax rows of one document type for one entity and turns them into DocumentTax
 * objects. OberDocumentTaxs packs its filters into a DocumentTaxParemetros, GetQuery picks a SQL
 * Server or HANA dialect from Connection.Instance.IsHana and builds the text,
 * Connection.Instance.SqlServerQuery runs it, and ObterLista maps each row. For SQL Server the
 * statement is wrapped in an sp_executesql call whose parameter declarations and values are
 * written out as text; for HANA the filter values are written straight into the SQL. Both builders
 * store the source table name in the shared _tableName field, and ObterLista copies it into every
 * result, so building must happen before mapping.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GaldeZa.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.ObjectTypes;

namespace GaldeZa.DI.DocumentTaxes
{
    /// <summary>
    /// Instances come only from ObterInstacia, so every caller shares one object and therefore one
    /// _tableName, which each query build overwrites.
    /// </summary>
    public class DocumentTaxServicos
    {
        /// <summary>
        /// Holds the name of the tax-line table used by the last built query, such as [DB]..ABC4 on
        /// SQL Server or "DB"."ABC4" on HANA for a suffix ABC; ObterLista stamps it onto each
        /// DocumentTax.
        /// </summary>
        private string _tableName;
        static DocumentTaxServicos _documentTaxServicos;
        /// <summary>
        /// Private so that the only way to get an instance is through ObterInstacia.
        /// </summary>
        private DocumentTaxServicos()
        { }
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DocumentTaxServicos ObterInstacia()
        {
            if (_documentTaxServicos == null)
            {
                _documentTaxServicos = new DocumentTaxServicos();
            }
            return _documentTaxServicos;
        }
        /// <summary>
        /// Null or empty filters add no condition. A date range applies only when both its start
        /// and end are given. eCancelado and eSeqExterno narrow the result only when true; null and
        /// false behave the same. Returns an empty list when no row matches.
        /// </summary>
        public List<DocumentTax> OberDocumentTaxs(int pEntity, int pObjectID, string cardCode,
            DateTime? pTaxDateStart, DateTime? pTaxDateEnd,
            DateTime? pDocDateStart, DateTime? pDocDateEnd,
            int? pDocEntry, int? pDocNum, int? pDocSerial, int? pLineSeq, bool? eCancelado, bool? eSeqExterno)
        {
            var parametros = new DocumentTaxParemetros
            {
                Entity = pEntity,
                ObjectId = pObjectID,
                CardCode = cardCode,
                TaxDateStart = pTaxDateStart,
                TaxDateEnd = pTaxDateEnd,
                DocDateStart = pDocDateStart,
                DocDateEnd = pDocDateEnd,
                DocEntry = pDocEntry,
                DocNum = pDocNum,
                DocSerial = pDocSerial,
                LineSeq = pLineSeq,
                Cancelado = eCancelado,
                SeqExterno = eSeqExterno
            };
            // GetQuery must run before ObterLista because it sets _tableName, which the mapping
            // step reads.
            var query = GetQuery(parametros);
            var dataTable = Connection.Instance.SqlServerQuery(query, null);
            return ObterLista(dataTable);
        }
        /// <summary>
        /// Builds one DocumentTax per row in row order, so the ORDER BY on DocEntry and LineSeq
        /// carries through to the list.
        /// </summary>
        private List<DocumentTax> ObterLista(DataTable dataTable)
        {
            var results = new List<DocumentTax>();


            foreach (DataRow item in dataTable.Rows)
            {
                // The amount columns are wrapped in IsNull/IFNULL in both queries, so the
                // Field<decimal> reads get 0.0 instead of a null for them. RelativeType is filled
                // from the RelateType column, and Entity is read as a string because both queries
                // select the entity ID as a quoted text literal.
                var documentTax = new DocumentTax
                {
                    DocEntry = item.Field<int>(DocumentTax.FieldsName.DocEntry),
                    DocNum = item.Field<int>(DocumentTax.FieldsName.DocNum),
                    DocSerial = item.Field<int>(DocumentTax.FieldsName.DocSerial),
                    SeqCode = item.Field<short>(DocumentTax.FieldsName.SeqCode),
                    CardCode = item.Field<string>(DocumentTax.FieldsName.CardCode),
                    CardName = item.Field<string>(DocumentTax.FieldsName.CardName),
                    ItemCode = item.Field<string>(DocumentTax.FieldsName.ItemCode),
                    ItemName = item.Field<string>(DocumentTax.FieldsName.ItemName),
                    DocDate = item.Field<DateTime>(DocumentTax.FieldsName.DocDate),
                    TaxDate = item.Field<DateTime>(DocumentTax.FieldsName.TaxDate),
                    LineSeq = item.Field<int>(DocumentTax.FieldsName.LineSeq),
                    RelativeType = item.Field<int>(DocumentTax.FieldsName.RelateType),
                    ExpnsName = item.Field<string>(DocumentTax.FieldsName.ExpnsName),
                    Code = item.Field<string>(DocumentTax.FieldsName.Code),
                    BaseSum = item.Field<decimal>(DocumentTax.FieldsName.BaseSum),
                    TaxRate = item.Field<decimal>(DocumentTax.FieldsName.TaxRate),
                    TaxSum = item.Field<decimal>(DocumentTax.FieldsName.TaxSum),
                    U_ExcAmtL = item.Field<decimal>(DocumentTax.FieldsName.U_ExcAmtL),
                    U_OthAmtL = item.Field<decimal>(DocumentTax.FieldsName.U_OthAmtL),
                    Entity = item.Field<string>(DocumentTax.FieldsName.Entity),
                    TaxType = item.Field<string>(DocumentTax.FieldsName.TaxType),
                    U_TX_Adjusted = item.Field<string>(DocumentTax.FieldsName.U_TX_Adjusted),
                    U_TX_BaseSum = item.Field<decimal>(DocumentTax.FieldsName.U_TX_BaseSum),
                    U_TX_TaxRate = item.Field<decimal>(DocumentTax.FieldsName.U_TX_TaxRate),
                    U_TX_TaxSum = item.Field<decimal>(DocumentTax.FieldsName.U_TX_TaxSum),
                    U_TX_U_ExcAmtL = item.Field<decimal>(DocumentTax.FieldsName.U_TX_U_ExcAmtL),
                    U_TX_U_OthAmtL = item.Field<decimal>(DocumentTax.FieldsName.U_TX_U_OthAmtL),
                    TableName = _tableName

                };
                results.Add(documentTax);
            }
            return results;
        }
        /// <summary>
        /// Dispatches on the connection dialect; the rest of this method builds the SQL Server
        /// form.
        /// </summary>
        private string GetQuery(DocumentTaxParemetros parametros)
        {
            if (Connection.Instance.IsHana)
            {
                return GetQueryForHana(parametros);
            }

            var query = new StringBuilder();
            var queryCollection = new TableAdapterFieldCollection();
            // Resolves the entity (company database, branch IDs) and the document type's
            // TableSuffix, which together name every table in the FROM clause.
            var entidade = DBGaldeZa.GetByKey<Entidade>(parametros.Entity, "Entidade");
            var companyDb = entidade.CompanyDb;
            var tableSuffix = DBGaldeZa.GetByKey<ObjectId>(parametros.ObjectId, "Tipo de Documento").TableSuffix;

            // Single quotes inside this text are doubled, such as ''C'', because the whole
            // statement later becomes the body of an N'...' literal for sp_executesql; once
            // unwrapped, ''C'' reads as 'C'.
            query.AppendLine("Select ");
            query.AppendLine("        Document = Convert(nvarchar,T0.DocEntry) +  ''  -  '' + Convert(nvarchar,T1.Serial),");
            query.AppendLine("        T0.DocEntry,");
            query.AppendLine("        T1.DocNum,");
            query.AppendLine("        T1.ObjType,");
            query.AppendLine("        T1.SeqCode,");
            query.AppendLine("        Business = T1.cardCode + ''-'' + T1.CardName,");
            query.AppendLine("        Item = IsNull(T2.ItemCode,'''') + ''-'' + T2.Dscription,");
            query.AppendLine("        T1.DocDate,");
            query.AppendLine("        T1.TaxDate,");
            query.AppendLine("        T0.LineSeq,");
            query.AppendLine("        T0.RelateType,");
            query.AppendLine("        T5.ExpnsName,");
            query.AppendLine("        T4.Code,");
            query.AppendLine("        TaxType = T3.Name,");
            query.AppendLine("        BaseSum = IsNull(T0.BaseSum,0.0),");
            query.AppendLine("        TaxRate = IsNull(T0.TaxRate,0.0),");
            query.AppendLine("        TaxSum = IsNull(T0.TaxSum,0.0),");
            query.AppendLine("        U_ExcAmtL = IsNull(T0.U_ExcAmtL,0.0),");
            query.AppendLine("        U_OthAmtL = IsNull(T0.U_OthAmtL,0.0),");
            // The entity ID is written into the select list as a constant text column, formatted
            // with the invariant culture.
            query.AppendLine("        Entity = ''" + entidade.ID.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'',");
            query.AppendLine("        DocSerial = CAST(T1.Serial AS INT),");
            query.AppendLine("        cardCode = T1.cardCode,");
            query.AppendLine("        CardName = T1.CardName,");
            query.AppendLine("        ItemCode = T2.ItemCode,");
            query.AppendLine("        ItemName = T2.Dscription,");
            query.AppendLine("        U_TX_Adjusted,");
            query.AppendLine("        U_TX_BaseSum = IsNull(U_TX_BaseSum,0.0),");
            query.AppendLine("        U_TX_TaxRate = IsNull(U_TX_TaxRate,0.0),");
            query.AppendLine("        U_TX_TaxSum = IsNull(U_TX_TaxSum,0.0),");
            query.AppendLine("        U_TX_U_ExcAmtL = IsNull(U_TX_U_ExcAmtL,0.0),");
            query.AppendLine("        U_TX_U_OthAmtL = IsNull(U_TX_U_OthAmtL,0.0)");
            query.AppendLine("From");
            // For a suffix ABC, T0 is ABC4 (tax lines), T1 is OABC (header) and T2 is ABC1
            // (document lines, matched on DocEntry and LineNum).
            query.AppendLine("        [" + companyDb + "].." + tableSuffix + "4 T0");
            query.AppendLine("        Left Join [" + companyDb + "]..[O" + tableSuffix + "] T1 On T0.DocEntry = T1.DocEntry");
            query.AppendLine("        Left Join [" + companyDb + "]..[" + tableSuffix + "1] T2 On T0.DocEntry = T2.DocEntry And T0.LineNum = T2.LineNum");
            query.AppendLine("        Left Join [" + companyDb + "]..[OSTT] T3 On T3.AbsId = staType");
            query.AppendLine("        Left Join [" + companyDb + "]..[ONFT] T4 On T4.AbsId = T3.NfTaxId");
            query.AppendLine("        Left Join [" + companyDb + "]..[OEXD] T5 On T0.ExpnsCode = T5.ExpnsCode");

            query.AppendLine("Where ");
            // The ID1 parameter, always 1, makes this condition true and keeps the parameter list
            // non-empty, so the generated sp_executesql call always has at least one declaration
            // and one value.
            query.AppendLine("        1 = @ID1");
            // Keeps headers with no branch or with a branch equal to either the entity's
            // MatrizConsolidadora or its BusinessPlaceId.
            query.AppendLine(string.Format("AND (T1.[BPLId] is null OR T1.[BPLId] IN ({0}, {1}))", entidade.MatrizConsolidadora, entidade.BusinessPlaceId));
            // Documents with CANCELED = 'C' are excluded on every call, whatever the filters.
            query.AppendLine("And T1.CANCELED <> ''C''");

            // Set here, before the filters, so it describes the same FROM table the query reads.
            _tableName = "[" + companyDb + "].." + tableSuffix + "4";

            var par = new TableAdapterField("ID1", null, DbType.Int32) { Value = 1 };
            queryCollection.Add(par);


            // Both ends are cut to midnight with .Date, and BETWEEN is inclusive, so the range
            // covers both boundary days.
            if (parametros.TaxDateStart.HasValue && parametros.TaxDateEnd.HasValue)
            {
                query.AppendLine("    And T1.TaxDate between @TaxDate1 and @TaxDate2");
                var parTaxDate1 = new TableAdapterField("TaxDate1", null, DbType.DateTime);
                var parTaxDate2 = new TableAdapterField("TaxDate2", null, DbType.DateTime);
                parTaxDate1.Value = parametros.TaxDateStart.Value.Date;
                parTaxDate2.Value = parametros.TaxDateEnd.Value.Date;
                queryCollection.Add(parTaxDate1);
                queryCollection.Add(parTaxDate2);

            }
            if (parametros.DocDateStart.HasValue && parametros.DocDateEnd.HasValue)
            {
                query.AppendLine("    And T1.DocDate between @DocDate1 and @DocDate2");
                var parDocDate1 = new TableAdapterField("DocDate1", null, DbType.DateTime);
                var parDocDate2 = new TableAdapterField("DocDate2", null, DbType.DateTime);
                parDocDate1.Value = parametros.DocDateStart.Value.Date;
                parDocDate2.Value = parametros.DocDateEnd.Value.Date;
                queryCollection.Add(parDocDate1);
                queryCollection.Add(parDocDate2);
            }
            if (parametros.DocEntry.HasValue)
            {
                query.AppendLine("    And T1.DocEntry = @DocEntry");
                // The Int64 type only selects the integer branch of the text builder, which
                // declares the parameter as int and writes the value through Convert.ToInt64.
                var parDocEntry = new TableAdapterField("DocEntry", null, DbType.Int64) { Value = parametros.DocEntry };
                queryCollection.Add(parDocEntry);
            }
            if (parametros.DocNum.HasValue)
            {
                query.AppendLine("    And T1.DocNum = @DocNum");
                var parDocNum = new TableAdapterField("DocNum", null, DbType.Int64) { Value = parametros.DocNum };
                queryCollection.Add(parDocNum);
            }
            if (parametros.DocSerial.HasValue)
            {
                query.AppendLine("    And T1.Serial = @Serial1");
                var parSerial1 = new TableAdapterField("Serial1", null, DbType.Int64) { Value = parametros.DocSerial };
                queryCollection.Add(parSerial1);
            }
            if (parametros.LineSeq.HasValue)
            {
                query.AppendLine("    And T0.LineSeq = @LineSeq");
                var parLineSeq = new TableAdapterField("LineSeq", null, DbType.Int64) { Value = parametros.LineSeq };
                queryCollection.Add(parLineSeq);
            }
            if (!string.IsNullOrEmpty(parametros.CardCode))
            {
                query.AppendLine("    And T1.cardCode = @cardCode");
                // Declared as nvarchar (40); the text builder doubles any single quote in the
                // value.
                queryCollection.Add(new TableAdapterField("cardCode", null, DbType.String, 40, parametros.CardCode));
            }
            // Adds an exclusion of 'Y' on top of the fixed 'C' exclusion; null and false add
            // nothing.
            if (parametros.Cancelado == true)
            {
                query.AppendLine(" And T1.CANCELED <> ''Y''");
            }
            if (parametros.SeqExterno == true)
            {
                query.AppendLine(" And T1.SeqCode = -2");
            }

            // Sorting by DocEntry then LineSeq groups each document's tax lines together in
            // sequence.
            query.AppendLine("Order By");
            query.AppendLine("        T0.DocEntry,");
            query.AppendLine("        T0.LineSeq");

            // The SqlCommand carries only the text here; the parameters travel separately in
            // queryCollection.
            var pCommand = new SqlCommand
            {
                CommandText = query.ToString()
            };
            return GetQuery(pCommand, queryCollection);
        }

        private string GetQuery(SqlCommand pCommand, IEnumerable<TableAdapterField> pQueryCollection)
        {

            var firstLine = new StringBuilder();
            var secondLine = new StringBuilder();
            var sqlQuery = new StringBuilder();
            foreach (var item in pQueryCollection)
            {
                // Every field after the first starts on a new line with a leading comma in both
                // lists, so neither list ends with a stray separator.
                if (firstLine.Length > 0)
                {
                    firstLine.AppendLine();
                    firstLine.Append(",");
                    secondLine.AppendLine();
                    secondLine.Append(",");
                }
                firstLine.Append("@" + item.Name + " ");
                switch (item.DbType)
                {
                    case DbType.AnsiString:
                    case DbType.String:
                        // With Size 40 and value O'Brien this declares nvarchar (40) and writes
                        // @cardCode = N'O''Brien', the quote doubled so the literal stays intact.
                        firstLine.Append(" nvarchar (" + item.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")  ");
                        secondLine.Append("@" + item.Name + " =  N'" + Convert.ToString(item.Value).Replace("'", "''") + "'");
                        break;
                    case DbType.Binary:
                        firstLine.Append(" varbinary(MAX)  ");
                        secondLine.Append("@" + item.Name + " = N'" + item.Value + "'");
                        break;
                    case DbType.Boolean:
                    case DbType.Int32:
                    case DbType.Int64:
                        // Boolean, Int32 and Int64 are all declared as int; the value goes through
                        // Convert.ToInt64, so true becomes 1 and an int 42 becomes 42.
                        firstLine.Append(" int  ");

                        secondLine.Append("@" + item.Name + " = "
                             + Convert.ToInt64(item.Value).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case DbType.Currency:
                    case DbType.Decimal:
                    case DbType.Double:
                        // The value is written with the "F" format under the invariant culture,
                        // which gives two decimals, so 12.3456 becomes 12.35 and 7 becomes 7.00.
                        firstLine.Append("decimal(19,6)  ");
                        double valor = Convert.ToDouble(item.Value);
                        secondLine.Append($"@{item.Name} = {valor.ToString("F", System.Globalization.CultureInfo.InvariantCulture)}");
                        break;
                    case DbType.DateTime:
                    case DbType.DateTime2:
                        firstLine.Append(" DateTime  ");
                        var data = (DateTime)item.Value;
                        // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss form, which does
                        // not depend on the server's date settings; the cast expects the value to
                        // be a DateTime.
                        secondLine.Append("@" + item.Name + " = N'" + data.ToString("s", System.Globalization.CultureInfo.InvariantCulture) + "'");
                        break;
                    default:
                        // Any other type is declared by its DbType enum name and its value is
                        // appended as-is.
                        firstLine.Append(item.DbType.ToString() + "  ");
                        secondLine.Append("@" + item.Name + " = " + item.Value);
                        break;

                }
            }

            // Resulting layout: exec sp_executesql N' <query> ' ,N' <declarations> ' ,
            // <assignments>. The query body must already have its quotes doubled, which GetQuery
            // did when it built the text.
            sqlQuery.AppendLine("exec sp_executesql ");
            sqlQuery.AppendLine("N' ");
            sqlQuery.AppendLine(pCommand.CommandText);
            sqlQuery.AppendLine("'");
            sqlQuery.AppendLine(",N' ");
            sqlQuery.AppendLine(firstLine.ToString());
            sqlQuery.AppendLine("'");
            sqlQuery.AppendLine(",");
            sqlQuery.AppendLine(secondLine.ToString());
            sqlQuery.AppendLine("");

            return sqlQuery.ToString();
        }

        /// <summary>
        /// Builds the HANA form of the same query, with quoted identifiers, || concatenation and
        /// IFNULL, and writes the filter values into the text instead of passing parameters.
        /// </summary>
        private string GetQueryForHana(DocumentTaxParemetros parametros)
        {
            var query = new StringBuilder();
            var entidade = DBGaldeZa.GetByKey<Entidade>(parametros.Entity, "Entidade");
            var companyDb = entidade.CompanyDb;
            var tableSuffix = DBGaldeZa.GetByKey<ObjectId>(parametros.ObjectId, "Tipo de Documento").TableSuffix;

            query.AppendLine("Select ");
            // Quotes are single here because this text is run directly rather than nested inside
            // another string literal.
            query.AppendLine("        TO_CHAR(T0.\"DocEntry\") || '-' || TO_CHAR(T1.\"Serial\") AS \"Document\",");
            query.AppendLine("        T0.\"DocEntry\",");
            query.AppendLine("        T1.\"DocNum\",");
            query.AppendLine("        T1.\"ObjType\",");
            query.AppendLine("        T1.\"SeqCode\",");
            query.AppendLine("        T1.\"CardCode\" || '-' || T1.\"CardName\" AS \"Business\",");
            query.AppendLine("        IFNULL(T2.\"ItemCode\",'') || '-' || T2.\"Dscription\" AS \"Item\",");
            query.AppendLine("        T1.\"DocDate\",");
            query.AppendLine("        T1.\"TaxDate\",");
            query.AppendLine("        T0.\"LineSeq\",");
            query.AppendLine("        T0.\"RelateType\",");
            query.AppendLine("        T5.\"ExpnsName\",");
            query.AppendLine("        T4.\"Code\",");
            query.AppendLine("        T3.\"Name\" AS \"TaxType\",");
            query.AppendLine("        IFNULL(T0.\"BaseSum\",0.0) AS \"BaseSum\",");
            query.AppendLine("        IFNULL(T0.\"TaxRate\",0.0) AS \"TaxRate\",");
            query.AppendLine("        IFNULL(T0.\"TaxSum\",0.0) AS \"TaxSum\",");
            query.AppendLine("        IFNULL(T0.\"U_ExcAmtL\",0.0) AS \"U_ExcAmtL\",");
            query.AppendLine("        IFNULL(T0.\"U_OthAmtL\",0.0) AS \"U_OthAmtL\",");
            query.AppendLine("        '" + entidade.ID.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' AS \"Entity\",");
            query.AppendLine("        CAST(T1.\"Serial\" AS INTEGER) AS \"DocSerial\",");
            query.AppendLine("        T1.\"CardCode\" AS \"CardCode\",");
            query.AppendLine("        T1.\"CardName\" AS \"CardName\",");
            query.AppendLine("        T2.\"ItemCode\" AS \"ItemCode\",");
            query.AppendLine("        T2.\"Dscription\" AS \"ItemName\",");
            query.AppendLine("        T0.\"U_TX_Adjusted\",");
            query.AppendLine("        IFNULL(T0.\"U_TX_BaseSum\",0.0) AS \"U_TX_BaseSum\",");
            query.AppendLine("        IFNULL(T0.\"U_TX_TaxRate\",0.0) AS \"U_TX_TaxRate\",");
            query.AppendLine("        IFNULL(T0.\"U_TX_TaxSum\",0.0) AS \"U_TX_TaxSum\",");
            query.AppendLine("        IFNULL(T0.\"U_TX_U_ExcAmtL\",0.0) AS \"U_TX_U_ExcAmtL\",");
            query.AppendLine("        IFNULL(T0.\"U_TX_U_OthAmtL\",0.0) AS \"U_TX_U_OthAmtL\"");
            query.AppendLine("From");
            query.AppendLine("        \"" + companyDb + "\"." + tableSuffix + "4 T0");
            query.AppendLine("        Left Join \"" + companyDb + "\".O" + tableSuffix + " T1 On T0.\"DocEntry\" = T1.\"DocEntry\"");
            query.AppendLine("        Left Join \"" + companyDb + "\"." + tableSuffix + "1 T2 On T0.\"DocEntry\" = T2.\"DocEntry\" And T0.\"LineNum\" = T2.\"LineNum\"");
            // Unlike the SQL Server form, staType is qualified with T0.
            query.AppendLine("        Left Join \"" + companyDb + "\".OSTT T3 On T3.\"AbsId\" = T0.\"staType\"");
            query.AppendLine("        Left Join \"" + companyDb + "\".ONFT T4 On T4.\"AbsId\" = T3.\"NfTaxId\"");
            query.AppendLine("        Left Join \"" + companyDb + "\".OEXD T5 On T0.\"ExpnsCode\" = T5.\"ExpnsCode\"");

            query.AppendLine("Where ");
            // A constant true condition so that every later clause can start with And.
            query.AppendLine("        1 = 1");
            query.AppendLine(string.Format("AND (T1.\"BPLId\" is null OR T1.\"BPLId\" IN ({0}, {1}))", entidade.MatrizConsolidadora, entidade.BusinessPlaceId));
            query.AppendLine("And T1.\"CANCELED\" <> 'C'");

            // Set to the quoted schema and table name, such as "DB"."ABC4", matching the FROM
            // clause above.
            _tableName = "\"" + companyDb + "\".\"" + tableSuffix + "4\"";

            if (parametros.TaxDateStart.HasValue && parametros.TaxDateEnd.HasValue)
            {
                // Dates are written as yyyy-MM-dd literals after .Date drops the time, and BETWEEN
                // includes both end days.
                var startDate = parametros.TaxDateStart.Value.Date.ToString("yyyy-MM-dd");
                var endDate = parametros.TaxDateEnd.Value.Date.ToString("yyyy-MM-dd");
                query.AppendLine("    And T1.\"TaxDate\" Between '" + startDate + "' And '" + endDate + "'");

            }
            if (parametros.DocDateStart.HasValue && parametros.DocDateEnd.HasValue)
            {
                var startDate = parametros.DocDateStart.Value.Date.ToString("yyyy-MM-dd");
                var endDate = parametros.DocDateEnd.Value.Date.ToString("yyyy-MM-dd");
                query.AppendLine("    And T1.\"DocDate\" Between '" + startDate + "' and '" + endDate + "'");
            }
            if (parametros.DocEntry.HasValue)
            {
                query.AppendLine($"    And T1.\"DocEntry\" = {parametros.DocEntry}");
            }
            if (parametros.DocNum.HasValue)
            {
                query.AppendLine($"    And T1.\"DocNum\" = {parametros.DocNum}");
            }
            if (parametros.DocSerial.HasValue)
            {
                // The serial is compared as a quoted text literal, while DocEntry, DocNum and
                // LineSeq are written as bare numbers.
                query.AppendLine($"    And T1.\"Serial\" = '{parametros.DocSerial}'");
            }
            if (parametros.LineSeq.HasValue)
            {
                query.AppendLine($"    And T0.\"LineSeq\" = {parametros.LineSeq}");
            }
            if (!string.IsNullOrEmpty(parametros.CardCode))
            {
                // Single quotes in the card code are doubled so that the literal stays one string.
                query.AppendLine("    And T1.\"CardCode\" = '" + parametros.CardCode.Replace("'", "''") + "'");
            }
            if (parametros.Cancelado == true)
            {
                query.AppendLine(" And T1.\"CANCELED\" <> 'Y'");
            }
            if (parametros.SeqExterno == true)
            {
                query.AppendLine(" And T1.\"SeqCode\" = -2");
            }

            query.AppendLine("Order By");
            query.AppendLine("        T0.\"DocEntry\",");
            query.AppendLine("        T0.\"LineSeq\"");

            return query.ToString();
        }

        /// <summary>
        /// Looks up one tax line by document entry and line sequence, with DocNum as an optional
        /// extra filter; returns the first match, or a new empty DocumentTax when nothing matches
        /// rather than null.
        /// </summary>
        public DocumentTax GetByKey(int pEntity, int pObjectID, int pDocEntry, int? pDocNum, int pLineSeq)
        {
            return OberDocumentTaxs(pEntity, pObjectID, null, null, null, null, null, pDocEntry, pDocNum, null, pLineSeq, null, null).FirstOrDefault() ?? new DocumentTax();
        }
    }
}
