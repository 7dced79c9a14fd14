/*
 * Reads ProvisioningWtDocument rows for one entity and tax type, joins each to its journal line in
 * the company database, and returns the rows as a DataTable; GetColumns describes the columns that
 * result carries. GetData loads the Entidade to get its company database name and picks the HANA
 * or the other SQL text from the connection. It adds an optional date filter with its parameters,
 * fills the placeholders with string.Format, and passes text and parameters to
 * Connection.Instance.SqlServerQuery. Each query is a UNION ALL of a branch for non-draft rows and
 * a branch for draft rows.
 */
using System.Collections.Generic;
using Obberel.DI;
using System.Data;
using System;
using Obberel.DI.EmpresaUtil;
using GaldeZa.DI.Entidades;
using Obberel.DI.Framework.Util;

namespace GaldeZa.DI.ProvisioningWts
{
    /// <summary>
    /// Has no fields, so GetData and GetColumns can be called in any order on any instance.
    /// </summary>
    public class ProvisioningWtDocQuery
    {
        /// <summary>
        /// entityId and wtTypeId are written straight into the SQL text as integers, while the
        /// dates become bound parameters only when at least one is given. tipoData picks the date
        /// column: 1 means the journal line's RefDate, and any other value means the document's
        /// DocDate.
        /// </summary>
        public DataTable GetData(int entityId, int wtTypeId, DateTime? dateStart, DateTime? dateEnd, int tipoData)
        {
            // Only CompanyDb is used from the entity, as the database that holds JDT1, OPCH and
            // ODRF. The ProvisioningWt tables carry no such prefix, so they resolve against the
            // connection's default database.
            var entidade = DBGaldeZa.GetByKey<Entidade>(entityId, "Entidade");
            // Chooses both the SQL template and the parameter prefix: ':' for HANA and '@'
            // otherwise.
            var isHana = Connection.Instance.IsHana;
            // The first branch takes rows whose IsDraft is 0 or null and needs a matching OPCH
            // row. The second takes IsDraft = 1 rows and left-joins ODRF with ObjType '18',
            // falling back to the row's own DateAdd and Canceled when no ODRF row exists.
            // Placeholders are {0} company database, {1} entity, {2} tax type, and {3} and {4} the
            // two branches' date filters; a literal brace added here must be doubled for
            // string.Format. Credit and Debit are also grouped, so two rows with the same DocEntry
            // on one journal line of Credit 100 yield one row of Credit 200.
            const string cmdSqlHana = @"Select 
        T1.""TransId"", 
        T1.""Account"", 
        T1.""LineMemo"", 
        Sum(T1.""Credit"") as ""Credit"", 
        Sum(T1.""Debit"") as ""Debit"", 
        T1.""RefDate"", 
        T2.""DocDate"" as ""DateAdd"", 
        T0.""DocEntry"", 
        T0.""DocEntry"" as ""DocEntryLine"", 
        T2.""CANCELED"", 
        IFNULL(T0.""IsDraft"", 0) as ""IsDraft"" 
    From  ""ProvisioningWtDocument"" T0 
        Inner Join ""{0}"".""JDT1"" T1 On T0.""TransId"" = T1.""TransId"" AND T0.""TransLineId"" = T1.""Line_ID"" 
        Inner join ""{0}"".""OPCH"" T2 On T2.""DocEntry""=T0.""DocEntry""  
            Where  
        IFNULL(T0.""IsDraft"", 0) = 0 And T0.""EntityId"" = {1} And T0.""TaxTypeId"" = {2}  {3}  
    And T1.""Account"" in 
        (  
            Select T7.""AcctCode"" From ""ProvisioningWtAcctCode"" T7 
            Where T7.""ProvisioningWtId"" In 
            (  
                Select ""Id"" From ""ProvisioningWt"" T8  
                Where T8.""TaxTypeId"" = {2} And T8.""EntityId"" = {1} 
            ) 
        )  Group by T1.""TransId"",  T1.""Account"",  T1.""LineMemo"", T1.""Credit"",   T1.""Debit"",    T1.""RefDate"",  T2.""DocDate"",  T0.""DocEntry"", T0.""DocEntry"", T2.""CANCELED"", IFNULL(T0.""IsDraft"", 0) UNION ALL SELECT 
        T1.""TransId"", 
        T1.""Account"", 
        T1.""LineMemo"", 
        Sum(T1.""Credit"") as ""Credit"", 
        Sum(T1.""Debit"") as ""Debit"", 
        T1.""RefDate"", 
        IFNULL(T2.""DocDate"", T0.""DateAdd"") as ""DateAdd"", 
        T0.""DocEntry"", 
        T0.""DocEntry"" as ""DocEntryLine"", 
        IFNULL(T2.""CANCELED"", T0.""Canceled"") as ""CANCELED"", 
        IFNULL(T0.""IsDraft"", 0) as ""IsDraft"" 
    From  ""ProvisioningWtDocument"" T0 
        INNER JOIN ""{0}"".""JDT1"" T1 ON T0.""TransId"" = T1.""TransId"" AND T0.""TransLineId"" = T1.""Line_ID"" 
        LEFT JOIN ""{0}"".""ODRF"" T2 ON T2.""DocEntry"" = T0.""DocEntry"" AND T2.""ObjType"" = '18' 
    Where  
        IFNULL(T0.""IsDraft"", 0) = 1 And T0.""EntityId"" = {1} AND T0.""TaxTypeId"" = {2} {4} 
    And T1.""Account"" IN 
        ( 
            Select T7.""AcctCode"" From ""ProvisioningWtAcctCode"" T7 
            Where T7.""ProvisioningWtId"" IN 
            ( 
                Select ""Id"" From ""ProvisioningWt"" T8 
                Where T8.""TaxTypeId"" = {2} AND T8.""EntityId"" = {1} 
            ) 
        ) Group by T1.""TransId"", T1.""Account"", T1.""LineMemo"", T1.""Credit"", T1.""Debit"", T1.""RefDate"", T2.""DocDate"", T0.""DocEntry"", T0.""DocEntry"", T0.""Canceled"", T2.""CANCELED"", T0.""DateAdd"", IFNULL(T0.""IsDraft"", 0)";

            // Same query for the non-HANA dialect, using [db]..[table] names and ISNULL. Its
            // columns, branches and placeholders must stay in step with the HANA text so that both
            // return the same shape.
            const string cmdSqlOther = @"Select 
	                        T1.TransId,
	                        T1.Account,
	                        T1.LineMemo,
	                        Sum(T1.Credit) AS Credit,
                            Sum(T1.Debit) AS Debit,
	                        T1.RefDate,
                            T2.DocDate as DateAdd,
                            T0.DocEntry,
                            T0.DocEntry as DocEntryLine,
                            T2.CANCELED,
                            ISNULL(T0.IsDraft,0) as IsDraft
                        From 
	                        ProvisioningWtDocument T0
                            Inner Join  [{0}]..[JDT1] T1 On T0.TransId = T1.TransId AND T0.TransLineId = T1.Line_ID
                            Inner join  [{0}]..[OPCH] T2 On T2.DocEntry=T0.DocEntry                
                        Where
	                        ISNULL(T0.IsDraft,0) = 0 And T0.EntityId = {1} And T0.TaxTypeId = {2}  {3}
                           
                        And T1.Account in 
                            (
		                        Select T7.AcctCode From ProvisioningWtAcctCode T7
		                        Where T7.ProvisioningWtId In 
                                (
                                    Select Id From ProvisioningWt T8 
                                    Where T8.TaxTypeId = {2} And T8.EntityId = {1} 
                                )
                            ) 
                        Group by 
                            T1.TransId,
							T1.Account,
	                        T1.LineMemo,
	                        T1.Credit,
                            T1.Debit,
	                        T1.RefDate,
                            T2.DocDate,
                            T0.DocEntry,
                            T0.DocEntry,
                            T2.CANCELED,
                            ISNULL(T0.IsDraft,0) 

                        UNION ALL

                        SELECT 
                            T1.TransId,
	                        T1.Account,
	                        T1.LineMemo,
	                        Sum(T1.Credit) AS Credit,
                            Sum(T1.Debit) AS Debit,
	                        T1.RefDate,
                            ISNULL(T2.DocDate, T0.DateAdd) as DateAdd,
                            T0.DocEntry,
                            T0.DocEntry as DocEntryLine,
                            ISNULL(T2.CANCELED, T0.Canceled) as CANCELED,
                            ISNULL(T0.IsDraft,0) as IsDraft
                        FROM 
                            ProvisioningWtDocument T0
                            INNER JOIN [{0}]..[JDT1] T1 ON T0.TransId = T1.TransId AND T0.TransLineId = T1.Line_ID
                            LEFT JOIN [{0}]..[ODRF] T2 ON T2.DocEntry = T0.DocEntry AND T2.ObjType = '18'
                        WHERE
                            ISNULL(T0.IsDraft,0) = 1 And T0.EntityId = {1} AND T0.TaxTypeId = {2} {4}

                            AND T1.Account IN (
                                SELECT T7.AcctCode FROM ProvisioningWtAcctCode T7
                                WHERE T7.ProvisioningWtId IN (
                                    SELECT Id FROM ProvisioningWt T8 
                                    WHERE T8.TaxTypeId = {2} AND T8.EntityId = {1}
                                )
                            )
                        GROUP BY 
                            T1.TransId,
							T1.Account,
	                        T1.LineMemo,
	                        T1.Credit,
                            T1.Debit,
	                        T1.RefDate,
                            T2.DocDate,
                            T0.DocEntry,
                            T0.DocEntry,
                            T0.Canceled,
                            T2.CANCELED,
							T0.DateAdd,
                            ISNULL(T0.IsDraft,0)";

            // Both stay empty when no date is given, so {3} and {4} add nothing and the query is
            // not filtered by date.
            var whereData1 = string.Empty;
            var whereData2 = string.Empty;

            // Stays empty unless a date is given, which matches the empty filters.
            List<TableAdapterField> parans = new List<TableAdapterField>();
            // One bound is enough. A missing start becomes DateTime.MinValue and a missing end
            // becomes DateTime.MaxValue, so giving only dateStart yields "between start and
            // MaxValue".
            if (dateStart.HasValue || dateEnd.HasValue)
            {
                // Filter for the non-draft branch, where T2 is the inner-joined OPCH row.
                whereData1 = isHana
                    ? (tipoData != 1 ? " and T2.\"DocDate\" between :refDate1 and :refDate2" : " and T1.\"RefDate\" between :refDate1 and :refDate2")
                    : (tipoData != 1 ? " and T2.DocDate between @refDate1 and @refDate2 " : " and T1.RefDate between @refDate1 and @refDate2 ");

                // Same filter for the draft branch, with its own names refDate3 and refDate4
                // carrying the same values. If tipoData is not 1, a draft row with no ODRF row has
                // a null T2.DocDate, which BETWEEN does not match, so that row drops out.
                whereData2 = isHana
                    ? (tipoData != 1 ? " and T2.\"DocDate\" between :refDate3 and :refDate4" : " and T1.\"RefDate\" between :refDate3 and :refDate4")
                    : (tipoData != 1 ? " and T2.DocDate between @refDate3 and @refDate4 " : " and T1.RefDate between @refDate3 and @refDate4 ");

                // Parameter names are given without the ':' or '@' prefix that appears in the SQL
                // text.
                parans.Add(new TableAdapterField
                {
                    Name = "refDate1",
                    DbType = DbType.Date,
                    Value = dateStart ?? DateTime.MinValue
                });

                parans.Add(new TableAdapterField
                {
                    Name = "refDate2",
                    DbType = DbType.Date,
                    Value = dateEnd ?? DateTime.MaxValue
                });

                // Repeats the start value under the name used by the draft branch's filter.
                parans.Add(new TableAdapterField
                {
                    Name = "refDate3",
                    DbType = DbType.Date,
                    Value = dateStart ?? DateTime.MinValue
                });

                parans.Add(new TableAdapterField
                {
                    Name = "refDate4",
                    DbType = DbType.Date,
                    Value = dateEnd ?? DateTime.MaxValue
                });
            }

            // Both templates take the same five arguments in the same order, so switching dialect
            // needs no other change here.
            var cmdSql = string.Format(isHana ? cmdSqlHana : cmdSqlOther, entidade.CompanyDb, entityId, wtTypeId, whereData1, whereData2);
            // The same call serves both dialects, with the date parameters or an empty list.
            return Connection.Instance.SqlServerQuery(cmdSql, parans);
        }

        /// <summary>
        /// Lists the result columns by their SELECT alias, each with a caption and a type. It does
        /// not run the query, and its order (DocEntry first) differs from the SELECT order.
        /// </summary>
        public TableAdapterFieldCollection GetColumns()
        {
            var fields = new TableAdapterFieldCollection();
            fields.Add(new TableAdapterField("DocEntry", "Documento de Provisão", DbType.Int32));
            // Holds the same T0.DocEntry value and caption as DocEntry.
            fields.Add(new TableAdapterField("DocEntryLine", "Documento de Provisão", DbType.Int32));
            fields.Add(new TableAdapterField("TransId", "N° da transação", DbType.Int32));
            // Text columns are declared by length rather than DbType: 20 for Account and 200 for
            // LineMemo.
            fields.Add(new TableAdapterField("Account", "Conta Contábil", 20));
            fields.Add(new TableAdapterField("RefDate", "Data de Lançamento", DbType.DateTime));
            fields.Add(new TableAdapterField("DateAdd", "Data de Provisionamento", DbType.DateTime));
            fields.Add(new TableAdapterField("LineMemo", "Detalhes", 200));
            fields.Add(new TableAdapterField("Credit", "Crédito", DbType.Decimal));
            fields.Add(new TableAdapterField("Debit", "Débito", DbType.Decimal));
            // CANCELED comes from OPCH, ODRF or the row's own Canceled. IsDraft is 0 or 1 after
            // IFNULL/ISNULL, hence an integer type here rather than the Boolean the table stores.
            fields.Add(new TableAdapterField("CANCELED", "Cancelado", DbType.String));
            fields.Add(new TableAdapterField("IsDraft", "Rascunho", DbType.Int32));
            return fields;
        }
    }
}
