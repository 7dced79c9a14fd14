/*
 * Reads asset depreciation movements for one entity and period from the company database and turns
 * each result row into a MovimentoAtivoDepreciacao. GetAll asks GetQuery for the SQL text, runs it
 * through Connection.Instance and hands each row to GetMovimento. GetQuery writes one of two
 * dialect variants, chosen by Connection.Instance.IsHana. Each variant is a UNION ALL of
 * depreciation-run rows and manual depreciation rows with the same columns, plus ICMS and IPI
 * exclusion values taken from the tax lines of the latest matching OPCH document. The two
 * GetDimensaoSpedFieldName methods supply the cost-center column name spliced into those queries.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Settings;
using GaldeZa.DI.PisCofins.Settings;
using System.Data;
using static GaldeZa.DI.Sped.Models.MovimentoAtivoDepreciacao;
using Obberel.DI.SqlDialects;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// The class has no fields, so each call builds its own SQL text and result list, and only
    /// Connection.Instance is shared between calls.
    /// </summary>
    public class MovimentoAtivoDepreciacaoRepositorio : IMovimentoAtivoDepreciacaoRepositorio
    {
        /// <summary>
        /// Returns one model per row of the combined query, in whatever order the database returns
        /// them, since the SQL has no ORDER BY. qryGroupIds is optional: null, or a list with no
        /// positive id, means no item group filter. pEntidade is read without a null check, so it
        /// must not be null.
        /// </summary>
        public List<MovimentoAtivoDepreciacao> GetAll(Entidade pEntidade, DateTime pDataInicio, DateTime pDataFim, List<int> qryGroupIds = null)
        {
            // CompanyDb is spliced into every table name and DimensaoId picks the cost-center
            // column. ID selects the entity's rows in EntidadeCategoriaImposto, and the two dates
            // become inclusive text bounds.
            string sql = GetQuery(pEntidade.CompanyDb, pDataInicio, pDataFim, qryGroupIds, pEntidade.DimensaoId, pEntidade.ID);

            // Starts empty, so a query with no rows returns an empty list, never null.
            List<MovimentoAtivoDepreciacao> movFixo = new List<MovimentoAtivoDepreciacao>();
            // The same call runs the text for either dialect. GetQuery chose its syntax from the
            // same Connection.Instance, so the text matches the connection it runs on.
            DataTable dataTable = Connection.Instance.SqlServerQuery(sql);

            // A null DataTable is handled exactly like a table with zero rows.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    // Rows are mapped in table order. If any row's column types do not fit
                    // GetMovimento's Field<T> reads, the exception ends the whole load and no list
                    // is returned.
                    movFixo.Add(GetMovimento(row));
                }
            }

            return movFixo;
        }
        /// <summary>
        /// Builds the full SQL text by string interpolation. The company database, entity id,
        /// dimension column and date bounds are written straight into the text, and item group
        /// conditions are appended after each half's WHERE clause. Each branch is assembled in a
        /// fixed order: run-based SELECT, its group filter, " Union All ", manual SELECT, its group
        /// filter. Moving a filter after the next fragment would attach it to the wrong SELECT.
        /// </summary>
        private string GetQuery(string pCompanyDb, DateTime pDataInicio, DateTime pDataFim, List<int> pQryGroupIds, int pDimensaoId, int pEntidadeId)
        {
            // Turning null into an empty list lets the Any check and the later Select calls run
            // without null checks.
            if (pQryGroupIds == null)
                pQryGroupIds = new List<int>();

            // Filtering is switched on only if at least one id is positive, and then every id in
            // the list produces a condition. For example, [0] leaves the query unfiltered, while
            // [4, 9] adds conditions on QryGroup4 and QryGroup9.
            Boolean filtrarQryGroup = pQryGroupIds.Any(a => a > 0);

            // The dates become yyyy-MM-dd text, which drops the time part, and are used in BETWEEN
            // and <= tests that include both ends. A start value carrying a time such as 10:30
            // therefore still keeps documents dated earlier on that same day.
            var dataInicio = pDataInicio.ToString("yyyy-MM-dd");
            var dataFim = pDataFim.ToString("yyyy-MM-dd");
            // These two numbers are compared with EntidadeCategoriaImposto.TipoImpostoId:
            // nfeEntrada picks the category for every ICMS join and nfceEntrada the category for
            // every IPI join. The category lookup is a scalar subquery, so it must yield at most
            // one row. If the entity has no row for that TipoImpostoId, it yields null, no ONFT
            // row matches, and the LEFT JOIN leaves the tax columns null.
            int nfeEntrada = 1;
            // In every SELECT, each tax subquery keeps, per item, only the lines of the highest
            // non-canceled OPCH DocEntry dated up to the period end, among items that have
            // depreciation in the period. The join then requires that document's DocDate to be on
            // or before the movement date and its BPLId to equal the asset class's BPLId. The IPI
            // join also requires the same DocEntry as the ICMS join, so when the ICMS join finds
            // nothing the IPI columns are null too.
            int nfceEntrada = 8;
            #region Query Hana
            // Every SELECT derives the two exclusion columns with CASE branches tried in order.
            // For ICMS, a joined IPI PostTax of 0 gives 0. Otherwise a positive ICMS TaxSum is
            // divided by ITM7 UsefulLife (null read as 1), else a positive rate is applied to the
            // depreciation amount, else the item's U_TX_ValorIcmsMensal or 0 is used. Example:
            // TaxSum 1200 and UsefulLife 60 give 20; with no TaxSum, rate 18 on an amount of 500
            // gives 0.18 × 500 = 90. IPI follows the same steps without the PostTax test.
            string query;
            // IsHana selects the dialect. This branch uses identifiers quoted through
            // SqlQueryExtentions.Quote, IfNull, and schema-qualified names such as CompanyDb.ODRN.
            // The else branch writes T-SQL with IsNull, [CompanyDb]..table names and top 1.
            if (Connection.Instance.IsHana)
            {

                // First half: one row per DRN2 line of a non-canceled ODRN document whose RefDate
                // is in the period and whose OrdDprAmt is above zero. The inner joins drop lines
                // lacking an OITM item, an ITM7 row for the same DprArea, or an OACS class.
                // IsExtrangeiro maps ProductSrc 1, 2 or 6 to 1, maps 0, 3, 4, 5 or null to 0, and
                // maps anything else to -1. ContaContabil takes the highest debit account of the
                // DRN1 transaction with the highest TransId for this document and class.
                // CentroCusto takes the highest ITM6 value whose validity overlaps the period.
                query = $@"
                Select DISTINCT
	                'Depreciação por Execução' as {SqlQueryExtentions.Quote("TipoDepreciacao")}
                    ,D0.{SqlQueryExtentions.Quote("DocEntry")}
	                ,D0.{SqlQueryExtentions.Quote("DocNum")}
	                ,D0.{SqlQueryExtentions.Quote("DprArea")}
	                ,D0.{SqlQueryExtentions.Quote("RefDate")}
	                ,D0.{SqlQueryExtentions.Quote("PeriodCat")}
	                ,D2.{SqlQueryExtentions.Quote("AssetClass")}
	                ,AC.{SqlQueryExtentions.Quote("Name")} as {SqlQueryExtentions.Quote("AssetClassName")}
	                ,D2.{SqlQueryExtentions.Quote("ItemCode")}
	                ,IT.{SqlQueryExtentions.Quote("ItemName")}
	                ,D2.{SqlQueryExtentions.Quote("OrdDprAmt")}
                    ,( Case When IfNull(IT.{SqlQueryExtentions.Quote("ProductSrc")},0) in (1,2,6) Then 1 When IfNull(IT.{SqlQueryExtentions.Quote("ProductSrc")},0) in (0,3,4,5) Then 0 Else -1 End) as {SqlQueryExtentions.Quote("IsExtrangeiro")}
                    ,IfNull({SqlQueryExtentions.Quote("InventryNo")},'') as {SqlQueryExtentions.Quote("Placa")}
                    ,IfNull({SqlQueryExtentions.Quote("AssetSerNo")},'') as {SqlQueryExtentions.Quote("Chassi")}
                    ,IfNull(( Select Max({SqlQueryExtentions.Quote("Account")})
                                              From {pCompanyDb}.JDT1
                                              Where {SqlQueryExtentions.Quote("TransId")} =
                                              (
                                                                  Select Max({SqlQueryExtentions.Quote("TransId")})
                                                                  From {pCompanyDb}.DRN1
                                                                  Where {SqlQueryExtentions.Quote("DocEntry")} = D0.{SqlQueryExtentions.Quote("DocEntry")}
                                                                    And {SqlQueryExtentions.Quote("AssetClass")} = D2.{SqlQueryExtentions.Quote("AssetClass")}
                                                               )
                                                And {SqlQueryExtentions.Quote("DebCred")} = 'D'),'') as {SqlQueryExtentions.Quote("ContaContabil")}
                   ,IfNull(( Select MAX({GetDimensaoSpedFieldNameItm6(pDimensaoId)})
                            From {pCompanyDb}.ITM6
                            Where {SqlQueryExtentions.Quote("ItemCode")} = D2.{SqlQueryExtentions.Quote("ItemCode")}
                              and {SqlQueryExtentions.Quote("ValidTo")} >= '{dataInicio}'
                              and {SqlQueryExtentions.Quote("ValidFrom")} <= '{dataFim}' ),'') as {SqlQueryExtentions.Quote("CentroCusto")}
                   ,CASE
	                    WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("PostTax")}, 1) = 0 THEN 0 
                        WHEN IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("TaxSum")}, 0) > 0 THEN CAST(MVF4Icms.{SqlQueryExtentions.Quote("TaxSum")} / IFNULL(IT7.{SqlQueryExtentions.Quote("UsefulLife")}, 1) AS DECIMAL(19,6))
			            WHEN IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("AliqICMS")}, 0) > 0 THEN CAST((IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("AliqICMS")}, 0) / 100) * IFNULL(D2.{SqlQueryExtentions.Quote("OrdDprAmt")}, 0) AS DECIMAL(19,6))
                        ELSE IFNULL(IT.{SqlQueryExtentions.Quote("U_TX_ValorIcmsMensal")}, 0)
                    END AS {SqlQueryExtentions.Quote("ValorExclusaoBaseIcmsDepreciacao")}
                   ,CASE 
                        WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("TaxSum")}, 0) > 0 THEN CAST(MVF4Ipi.{SqlQueryExtentions.Quote("TaxSum")} / IFNULL(IT7.{SqlQueryExtentions.Quote("UsefulLife")}, 1) AS DECIMAL(19,6))
                        WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("AliqIPI")}, 0) > 0 
                        THEN CAST((IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("AliqIPI")}, 0) / 100) * IFNULL(D2.{SqlQueryExtentions.Quote("OrdDprAmt")}, 0) AS DECIMAL(19,6)) 
                        ELSE IFNULL(IT.{SqlQueryExtentions.Quote("U_TX_ValorIpiMensal")}, 0) 
                    END AS {SqlQueryExtentions.Quote("ValorExclusaoBaseIPIDepreciacao")}
                From {pCompanyDb}.ODRN D0
                    Inner Join
                        {pCompanyDb}.DRN2 D2 on D0.{SqlQueryExtentions.Quote("DocEntry")} = D2.{SqlQueryExtentions.Quote("DocEntry")}
                    Inner Join
                        {pCompanyDb}.OITM IT on D2.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")}
                    Inner Join
                        {pCompanyDb}.ITM7 IT7 on IT7.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} and D0.{SqlQueryExtentions.Quote("DprArea")} = IT7.{SqlQueryExtentions.Quote("DprArea")}
                    Inner Join
                        {pCompanyDb}.OACS AC on D2.{SqlQueryExtentions.Quote("AssetClass")} = AC.{SqlQueryExtentions.Quote("Code")}
                    LEFT JOIN (
                        SELECT T1.{SqlQueryExtentions.Quote("ItemCode")}, T0.{SqlQueryExtentions.Quote("DocDate")}, T2.{SqlQueryExtentions.Quote("TaxRate")} AS {SqlQueryExtentions.Quote("AliqICMS")}, T0.{SqlQueryExtentions.Quote("BPLId")}, T0.{SqlQueryExtentions.Quote("DocEntry")}, T2.{SqlQueryExtentions.Quote("TaxSum")}
                        FROM {pCompanyDb}.OPCH T0
                        INNER JOIN {pCompanyDb}.PCH1 T1 ON T1.{SqlQueryExtentions.Quote("DocEntry")} = T0.{SqlQueryExtentions.Quote("DocEntry")}
                        INNER JOIN {pCompanyDb}.PCH4 T2 ON T2.{SqlQueryExtentions.Quote("DocEntry")} = T1.{SqlQueryExtentions.Quote("DocEntry")} AND T2.{SqlQueryExtentions.Quote("LineNum")} = T1.{SqlQueryExtentions.Quote("LineNum")}
                        INNER JOIN {pCompanyDb}.OSTT T3 ON T3.{SqlQueryExtentions.Quote("AbsId")} = T2.{SqlQueryExtentions.Quote("staType")}
                        INNER JOIN {pCompanyDb}.ONFT T4 ON T4.{SqlQueryExtentions.Quote("AbsId")} = T3.{SqlQueryExtentions.Quote("NfTaxId")}
                                                            AND T4.{SqlQueryExtentions.Quote("AbsId")} = (SELECT
								                                            ec.{SqlQueryExtentions.Quote("CategoriaImpostoId")}
								                                            from {SqlQueryExtentions.Quote("EntidadeCategoriaImposto")} ec
								                                            where ec.{SqlQueryExtentions.Quote("EntidadeId")} = {pEntidadeId}
								                                                and ec.{SqlQueryExtentions.Quote("TipoImpostoId")} = {nfeEntrada})
                        WHERE T0.{SqlQueryExtentions.Quote("CANCELED")} = 'N'      
                                AND T0.{SqlQueryExtentions.Quote("DocEntry")} = (
                                    SELECT MAX(T10.{SqlQueryExtentions.Quote("DocEntry")})
                                    FROM {pCompanyDb}.OPCH T10
                                    INNER JOIN {pCompanyDb}.PCH1 T11 ON T11.{SqlQueryExtentions.Quote("DocEntry")} = T10.{SqlQueryExtentions.Quote("DocEntry")}
                                    WHERE T11.{SqlQueryExtentions.Quote("ItemCode")} in (select 
	                                                                        B0.""ItemCode"" 
                                                                        from {pCompanyDb}.DRN2 B0
                                                                        inner join {pCompanyDb}.ODRN B1 on B1.""DocEntry"" = B0.""DocEntry"" 
                                                                        where B1.""RefDate"" between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.""ItemCode"") AND T10.{SqlQueryExtentions.Quote("CANCELED")} = 'N' AND T10.{SqlQueryExtentions.Quote("DocDate")} <= '{dataFim}' AND T11.{SqlQueryExtentions.Quote("ItemCode")} = T1.{SqlQueryExtentions.Quote("ItemCode")}
                                )                                
                      ) MVF4Icms ON MVF4Icms.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} AND MVF4Icms.{SqlQueryExtentions.Quote("DocDate")} <= D0.{SqlQueryExtentions.Quote("RefDate")} AND MVF4Icms.{SqlQueryExtentions.Quote("BPLId")} = AC.{SqlQueryExtentions.Quote("BPLId")} 
                   LEFT JOIN (
                        SELECT T1.{SqlQueryExtentions.Quote("ItemCode")}, T0.{SqlQueryExtentions.Quote("DocDate")}, T2.{SqlQueryExtentions.Quote("TaxRate")} AS {SqlQueryExtentions.Quote("AliqIPI")}, T0.{SqlQueryExtentions.Quote("BPLId")}, T0.{SqlQueryExtentions.Quote("DocEntry")}, U.{SqlQueryExtentions.Quote("PostTax")}, T2.{SqlQueryExtentions.Quote("TaxSum")}
                        FROM {pCompanyDb}.OPCH T0
                        INNER JOIN {pCompanyDb}.PCH1 T1 ON T1.{SqlQueryExtentions.Quote("DocEntry")} = T0.{SqlQueryExtentions.Quote("DocEntry")}
                        INNER JOIN {pCompanyDb}.PCH4 T2 ON T2.{SqlQueryExtentions.Quote("DocEntry")} = T1.{SqlQueryExtentions.Quote("DocEntry")} AND T2.{SqlQueryExtentions.Quote("LineNum")} = T1.{SqlQueryExtentions.Quote("LineNum")}
                        LEFT JOIN {pCompanyDb}.OUSG U ON T1.{SqlQueryExtentions.Quote("Usage")} = U.{SqlQueryExtentions.Quote("ID")} 
                        INNER JOIN {pCompanyDb}.OSTT T3 ON T3.{SqlQueryExtentions.Quote("AbsId")} = T2.{SqlQueryExtentions.Quote("staType")}
                        INNER JOIN {pCompanyDb}.ONFT T4 ON T4.{SqlQueryExtentions.Quote("AbsId")} = T3.{SqlQueryExtentions.Quote("NfTaxId")}
                                                            AND T4.{SqlQueryExtentions.Quote("AbsId")} = (SELECT
								                                            ec.{SqlQueryExtentions.Quote("CategoriaImpostoId")}
								                                            from {SqlQueryExtentions.Quote("EntidadeCategoriaImposto")} ec
								                                            where ec.{SqlQueryExtentions.Quote("EntidadeId")} = {pEntidadeId}
								                                                and ec.{SqlQueryExtentions.Quote("TipoImpostoId")} = {nfceEntrada})
                        WHERE T0.{SqlQueryExtentions.Quote("CANCELED")} = 'N'
                                AND T0.{SqlQueryExtentions.Quote("DocEntry")} = (
                                    SELECT MAX(T10.{SqlQueryExtentions.Quote("DocEntry")})
                                    FROM {pCompanyDb}.OPCH T10
                                    INNER JOIN {pCompanyDb}.PCH1 T11 ON T11.{SqlQueryExtentions.Quote("DocEntry")} = T10.{SqlQueryExtentions.Quote("DocEntry")}
                                    WHERE T11.{SqlQueryExtentions.Quote("ItemCode")} in (select 
	                                                                        B0.""ItemCode"" 
                                                                        from {pCompanyDb}.DRN2 B0
                                                                        inner join {pCompanyDb}.ODRN B1 on B1.""DocEntry"" = B0.""DocEntry"" 
                                                                        where B1.""RefDate"" between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.""ItemCode"") AND T10.{SqlQueryExtentions.Quote("CANCELED")} = 'N' AND T10.{SqlQueryExtentions.Quote("DocDate")} <= '{dataFim}' AND T11.{SqlQueryExtentions.Quote("ItemCode")} = T1.{SqlQueryExtentions.Quote("ItemCode")}
                                )                                
                      ) MVF4Ipi ON MVF4Ipi.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} AND MVF4Ipi.{SqlQueryExtentions.Quote("DocDate")} <= D0.{SqlQueryExtentions.Quote("RefDate")} AND MVF4Ipi.{SqlQueryExtentions.Quote("BPLId")} = AC.{SqlQueryExtentions.Quote("BPLId")} AND MVF4Ipi.{SqlQueryExtentions.Quote("DocEntry")} = MVF4Icms.{SqlQueryExtentions.Quote("DocEntry")}
            Where D0.{SqlQueryExtentions.Quote("Canceled")} = 'N'
                  And IfNull(D2.{SqlQueryExtentions.Quote("OrdDprAmt")},0) > 0
                  And D0.{SqlQueryExtentions.Quote("RefDate")} between '{dataInicio}' and '{dataFim}'
                ";

                // Run-based filter, appended right after this half's RefDate condition so it joins
                // that WHERE with AND. An item passes only if each listed QryGroup flag equals
                // 'N'; a null flag becomes '' and is excluded. For ids [4, 9] the text gains AND
                // IfNull(IT."QryGroup4",'') = 'N' AND IfNull(IT."QryGroup9",'') = 'N'.
                if (filtrarQryGroup)
                {
                    // The id is written into the column name itself, so each id must name an
                    // existing QryGroup column or the statement fails in the database.
                    var conditions = pQryGroupIds.Select(id => 
                        $@"IfNull(IT.""QryGroup{id}"",'') = 'N'"
                        ).ToList();
                    // The leading " AND " is needed because the WHERE clause already holds
                    // conditions. string.Join places AND only between the generated conditions, so
                    // a single id adds a single condition.
                    query += " AND " + string.Join(" AND ", conditions);
                }

                // UNION ALL keeps duplicates across the two halves, and the DISTINCT above applies
                // to the first SELECT only. Both SELECTs must list the same number of columns in
                // the same order. That is why the manual half renames DocDate to RefDate and
                // LineTotal to OrdDprAmt, which also lets GetMovimento read one set of names.
                query += " Union All ";

                // Second half, labelled 'Depreciação Manual': one row per MDP1 line of an OMDP
                // document dated in the period with a positive LineTotal. Here the asset class
                // comes from the item's AssetClass. Account and cost center come from the lowest
                // values on debit JDT1 lines of the document's own TransId, with the column chosen
                // by GetDimensaoSpedFieldNameJdt1. The tax subqueries look for items in MDP1/OMDP
                // and compare against the document's DocDate, and LineTotal replaces OrdDprAmt in
                // the rate branches.
                query += $@"Select
	                'Depreciação Manual' as {SqlQueryExtentions.Quote("TipoDepreciacao")}
	                ,D0.{SqlQueryExtentions.Quote("DocEntry")}
	                ,D0.{SqlQueryExtentions.Quote("DocNum")}
	                ,D0.{SqlQueryExtentions.Quote("DprArea")}
	                ,D0.{SqlQueryExtentions.Quote("DocDate")} as {SqlQueryExtentions.Quote("RefDate")}
	                ,D0.{SqlQueryExtentions.Quote("PeriodCat")}
	                ,IT.{SqlQueryExtentions.Quote("AssetClass")}
	                ,AC.{SqlQueryExtentions.Quote("Name")} as {SqlQueryExtentions.Quote("AssetClassName")}
	                ,D1.{SqlQueryExtentions.Quote("ItemCode")}
	                ,IT.{SqlQueryExtentions.Quote("ItemName")}
	                ,D1.{SqlQueryExtentions.Quote("LineTotal")} as {SqlQueryExtentions.Quote("OrdDprAmt")}
                    ,(Case When IfNull(IT.{SqlQueryExtentions.Quote("ProductSrc")},0) in (1,2,6) Then 1 When IfNull(IT.{SqlQueryExtentions.Quote("ProductSrc")},0) in (0,3,4,5) Then 0 Else -1 End) as {SqlQueryExtentions.Quote("IsExtrangeiro")}
                    ,IfNull({SqlQueryExtentions.Quote("InventryNo")},'') as {SqlQueryExtentions.Quote("Placa")}
                    ,IfNull({SqlQueryExtentions.Quote("AssetSerNo")},'') as {SqlQueryExtentions.Quote("Chassi")}
                    ,IfNull(( Select min({SqlQueryExtentions.Quote("Account")}) From {pCompanyDb}.JDT1 Where {SqlQueryExtentions.Quote("TransId")} = D0.{SqlQueryExtentions.Quote("TransId")} And {SqlQueryExtentions.Quote("DebCred")} = 'D'),'') as {SqlQueryExtentions.Quote("ContaContabil")}
                    ,IfNull(( Select min({GetDimensaoSpedFieldNameJdt1(pDimensaoId)}) From {pCompanyDb}.JDT1 Where {SqlQueryExtentions.Quote("TransId")} = D0.{SqlQueryExtentions.Quote("TransId")} And {SqlQueryExtentions.Quote("DebCred")} = 'D'),'') as {SqlQueryExtentions.Quote("CentroCusto")}
                    ,CASE
	                    WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("PostTax")}, 1) = 0 THEN 0 
                        WHEN IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("TaxSum")}, 0) > 0 THEN CAST(MVF4Icms.{SqlQueryExtentions.Quote("TaxSum")} / IFNULL(IT7.{SqlQueryExtentions.Quote("UsefulLife")}, 1) AS DECIMAL(19,6))
			            WHEN IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("AliqICMS")}, 0) > 0
			            THEN CAST((IFNULL(MVF4Icms.{SqlQueryExtentions.Quote("AliqICMS")}, 0) / 100) * IFNULL(D1.{SqlQueryExtentions.Quote("LineTotal")}, 0) AS DECIMAL(19,6))
	                    ELSE IFNULL(IT.{SqlQueryExtentions.Quote("U_TX_ValorIcmsMensal")}, 0)
                    END AS {SqlQueryExtentions.Quote("ValorExclusaoBaseIcmsDepreciacao")}
                    ,CASE 
                        WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("TaxSum")}, 0) > 0 THEN MVF4Ipi.{SqlQueryExtentions.Quote("TaxSum")} / IFNULL(IT7.{SqlQueryExtentions.Quote("UsefulLife")}, 1)
                        WHEN IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("AliqIPI")}, 0) > 0 
                        THEN CAST((IFNULL(MVF4Ipi.{SqlQueryExtentions.Quote("AliqIPI")}, 0) / 100) * IFNULL(D1.{SqlQueryExtentions.Quote("LineTotal")}, 0) AS DECIMAL(19,6)) 
                        ELSE IFNULL(IT.{SqlQueryExtentions.Quote("U_TX_ValorIpiMensal")}, 0) 
                    END AS {SqlQueryExtentions.Quote("ValorExclusaoBaseIPIDepreciacao")}
                From {pCompanyDb}.OMDP D0 
                        Inner Join
                            {pCompanyDb}.MDP1 D1 on D0.{SqlQueryExtentions.Quote("DocEntry")} = D1.{SqlQueryExtentions.Quote("DocEntry")} 
                        Inner Join
                            {pCompanyDb}.OITM IT on D1.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} 
                        Inner Join
                            {pCompanyDb}.ITM7 IT7 on IT7.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} and D0.{SqlQueryExtentions.Quote("DprArea")} = IT7.{SqlQueryExtentions.Quote("DprArea")}
                        Inner Join
                            {pCompanyDb}.OACS AC on IT.{SqlQueryExtentions.Quote("AssetClass")} = AC.{SqlQueryExtentions.Quote("Code")} 
                        LEFT JOIN (
                            SELECT T1.{SqlQueryExtentions.Quote("ItemCode")}, T0.{SqlQueryExtentions.Quote("DocDate")}, T2.{SqlQueryExtentions.Quote("TaxRate")} AS {SqlQueryExtentions.Quote("AliqICMS")}, T0.{SqlQueryExtentions.Quote("BPLId")}, T0.{SqlQueryExtentions.Quote("DocEntry")}, T2.{SqlQueryExtentions.Quote("TaxSum")}          
                            FROM {pCompanyDb}.OPCH T0
                            INNER JOIN {pCompanyDb}.PCH1 T1 ON T1.{SqlQueryExtentions.Quote("DocEntry")} = T0.{SqlQueryExtentions.Quote("DocEntry")}
                            INNER JOIN {pCompanyDb}.PCH4 T2 ON T2.{SqlQueryExtentions.Quote("DocEntry")} = T1.{SqlQueryExtentions.Quote("DocEntry")} AND T2.{SqlQueryExtentions.Quote("LineNum")} = T1.{SqlQueryExtentions.Quote("LineNum")}
                            INNER JOIN {pCompanyDb}.OSTT T3 ON T3.{SqlQueryExtentions.Quote("AbsId")} = T2.{SqlQueryExtentions.Quote("staType")}
                            INNER JOIN {pCompanyDb}.ONFT T4 ON T4.{SqlQueryExtentions.Quote("AbsId")} = T3.{SqlQueryExtentions.Quote("NfTaxId")}
                                                                AND T4.{SqlQueryExtentions.Quote("AbsId")} = (SELECT
								                                                ec.{SqlQueryExtentions.Quote("CategoriaImpostoId")}
								                                                from {SqlQueryExtentions.Quote("EntidadeCategoriaImposto")} ec
								                                                where ec.{SqlQueryExtentions.Quote("EntidadeId")} = {pEntidadeId}
								                                                and ec.{SqlQueryExtentions.Quote("TipoImpostoId")} = {nfeEntrada})
                            WHERE T0.{SqlQueryExtentions.Quote("CANCELED")} = 'N' 
                                  And T0.{SqlQueryExtentions.Quote("DocEntry")} = (SELECT MAX(T10.{SqlQueryExtentions.Quote("DocEntry")})
								                    FROM {pCompanyDb}.OPCH T10
								                    INNER JOIN {pCompanyDb}.PCH1 T11 ON T11.{SqlQueryExtentions.Quote("DocEntry")} = T10.{SqlQueryExtentions.Quote("DocEntry")}
								                    WHERE T11.{SqlQueryExtentions.Quote("ItemCode")} in (select 
	                                                                        B0.""ItemCode"" 
                                                                        from {pCompanyDb}.MDP1 B0
                                                                        inner join {pCompanyDb}.OMDP B1 on B1.""DocEntry"" = B0.""DocEntry"" 
                                                                        where B1.""DocDate"" between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.""ItemCode"") AND T10.{SqlQueryExtentions.Quote("CANCELED")} = 'N' AND T10.{SqlQueryExtentions.Quote("DocDate")} <= '{dataFim}' AND T11.{SqlQueryExtentions.Quote("ItemCode")} = T1.{SqlQueryExtentions.Quote("ItemCode")})
                            ) MVF4Icms ON MVF4Icms.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} AND MVF4Icms.{SqlQueryExtentions.Quote("DocDate")} <= D0.{SqlQueryExtentions.Quote("DocDate")} AND MVF4Icms.{SqlQueryExtentions.Quote("BPLId")} = AC.{SqlQueryExtentions.Quote("BPLId")}
                        LEFT JOIN (
                            SELECT T1.{SqlQueryExtentions.Quote("ItemCode")}, T0.{SqlQueryExtentions.Quote("DocDate")}, T2.{SqlQueryExtentions.Quote("TaxRate")} AS {SqlQueryExtentions.Quote("AliqIPI")}, T0.{SqlQueryExtentions.Quote("BPLId")}, T0.{SqlQueryExtentions.Quote("DocEntry")}, U.{SqlQueryExtentions.Quote("PostTax")}, T2.{SqlQueryExtentions.Quote("TaxSum")}
                            FROM {pCompanyDb}.OPCH T0
                            INNER JOIN {pCompanyDb}.PCH1 T1 ON T1.{SqlQueryExtentions.Quote("DocEntry")} = T0.{SqlQueryExtentions.Quote("DocEntry")}
                            INNER JOIN {pCompanyDb}.PCH4 T2 ON T2.{SqlQueryExtentions.Quote("DocEntry")} = T1.{SqlQueryExtentions.Quote("DocEntry")} AND T2.{SqlQueryExtentions.Quote("LineNum")} = T1.{SqlQueryExtentions.Quote("LineNum")}
                            LEFT JOIN {pCompanyDb}.OUSG U ON T1.{SqlQueryExtentions.Quote("Usage")} = U.{SqlQueryExtentions.Quote("ID")}
                            INNER JOIN {pCompanyDb}.OSTT T3 ON T3.{SqlQueryExtentions.Quote("AbsId")} = T2.{SqlQueryExtentions.Quote("staType")}
                            INNER JOIN {pCompanyDb}.ONFT T4 ON T4.{SqlQueryExtentions.Quote("AbsId")} = T3.{SqlQueryExtentions.Quote("NfTaxId")}
                                                                AND T4.{SqlQueryExtentions.Quote("AbsId")} = (SELECT
								                                                ec.{SqlQueryExtentions.Quote("CategoriaImpostoId")}
								                                                from {SqlQueryExtentions.Quote("EntidadeCategoriaImposto")} ec
								                                                where ec.{SqlQueryExtentions.Quote("EntidadeId")} = {pEntidadeId}
								                                                and ec.{SqlQueryExtentions.Quote("TipoImpostoId")} = {nfceEntrada})
                            WHERE T0.{SqlQueryExtentions.Quote("CANCELED")} = 'N' 
                                  And T0.{SqlQueryExtentions.Quote("DocEntry")} = (SELECT MAX(T10.{SqlQueryExtentions.Quote("DocEntry")})
								                    FROM {pCompanyDb}.OPCH T10
								                    INNER JOIN {pCompanyDb}.PCH1 T11 ON T11.{SqlQueryExtentions.Quote("DocEntry")} = T10.{SqlQueryExtentions.Quote("DocEntry")}
								                    WHERE T11.{SqlQueryExtentions.Quote("ItemCode")} in (select 
	                                                                        B0.""ItemCode"" 
                                                                        from {pCompanyDb}.MDP1 B0
                                                                        inner join {pCompanyDb}.OMDP B1 on B1.""DocEntry"" = B0.""DocEntry"" 
                                                                        where B1.""DocDate"" between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.""ItemCode"") AND T10.{SqlQueryExtentions.Quote("CANCELED")} = 'N' AND T10.{SqlQueryExtentions.Quote("DocDate")} <= '{dataFim}' AND T11.{SqlQueryExtentions.Quote("ItemCode")} = T1.{SqlQueryExtentions.Quote("ItemCode")})
                            ) MVF4Ipi ON MVF4Ipi.{SqlQueryExtentions.Quote("ItemCode")} = IT.{SqlQueryExtentions.Quote("ItemCode")} AND MVF4Ipi.{SqlQueryExtentions.Quote("DocDate")} <= D0.{SqlQueryExtentions.Quote("DocDate")} AND MVF4Ipi.{SqlQueryExtentions.Quote("BPLId")} = AC.{SqlQueryExtentions.Quote("BPLId")} AND MVF4Ipi.{SqlQueryExtentions.Quote("DocEntry")} = MVF4Icms.{SqlQueryExtentions.Quote("DocEntry")}
                Where IfNull(D1.{SqlQueryExtentions.Quote("LineTotal")},0) > 0
                  And D0.{SqlQueryExtentions.Quote("DocDate")} between '{dataInicio}' and '{dataFim}'";

                // Same item group filter, appended to the manual half's WHERE. Without it, manual
                // rows for excluded items would still be returned.
                if (filtrarQryGroup)
                {
                    // A new conditions variable is built because the earlier one is scoped to the
                    // first if block; the generated text is identical.
                    var conditions = pQryGroupIds.Select(id =>
                        $@"IfNull(IT.""QryGroup{id}"",'') = 'N'"
                        ).ToList();
                    // Ends the HANA text. Nothing follows the manual half, so these conditions are
                    // the last ones in the statement.
                    query += " AND " + string.Join(" AND ", conditions);
                }

            }
            #endregion
            #region Query Sql Server
            else
            {
                // SQL Server text with the same two halves, joins and CASE rules as the HANA text.
                // set dateformat ymd makes the session read the yyyy-MM-dd literals year first.
                // Tables are addressed as [CompanyDb]..Name, using that database's default schema.
                // EntidadeCategoriaImposto is left unqualified and resolves in the connection's
                // current database. The ContaContabil and CentroCusto subqueries use top 1 where
                // the HANA text uses Max.
                query = $@"
                      set dateformat ymd

                      Select DISTINCT
	                         TipoDepreciacao = 'Depreciação por Execução'
                            ,D0.DocEntry
	                        ,D0.DocNum
	                        ,D0.DprArea
	                        ,D0.RefDate
	                        ,D0.PeriodCat
	                        ,D2.AssetClass
	                        ,AssetClassName = AC.Name
	                        ,D2.ItemCode
	                        ,IT.ItemName
	                        ,D2.OrdDprAmt
                            ,IsExtrangeiro = ( Case When IsNull(IT.ProductSrc,0) in (1,2,6) Then 1 When IsNull(IT.ProductSrc,0) in (0,3,4,5) Then 0 Else -1 End )
                            ,Placa = IsNull(InventryNo,'')
                            ,Chassi = IsNull(AssetSerNo,'')
                            ,ContaContabil = IsNull(( Select top 1 Account
                                                      From [{pCompanyDb}]..JDT1
                                                      Where TransId = (
                                                                          Select top 1 TransId
                                                                          From [{pCompanyDb}]..DRN1
                                                                          Where DocEntry = D0.DocEntry
                                                                            And AssetClass = D2.AssetClass
                                                                       )
                                                        And DebCred = 'D'),'')
                            ,CentroCusto = IsNull(( Select top 1 {GetDimensaoSpedFieldNameItm6(pDimensaoId)} From [{pCompanyDb}]..ITM6 Where ItemCode = D2.ItemCode and ValidTo >= '{dataInicio}' and ValidFrom <= '{dataFim}' ),'')
                            ,ValorExclusaoBaseIcmsDepreciacao = CASE 
                                                                    WHEN ISNULL(MVF4Ipi.PostTax, 1) = 0 THEN 0
                                                                    WHEN ISNULL(MVF4Icms.TaxSum, 0) > 0 THEN MVF4Icms.TaxSum / ISNULL(IT7.UsefulLife, 1) 
                                                                    WHEN ISNULL(MVF4Icms.AliqICMS, 0) > 0 THEN CAST((ISNULL(MVF4Icms.AliqICMS, 0) / 100) * ISNULL(OrdDprAmt, 0) AS decimal(19,6)) 
                                                                    ELSE ISNULL(IT.U_TX_ValorIcmsMensal, 0) 
                                                                END
			                    ,ValorExclusaoBaseIPIDepreciacao = CASE
                                                                    WHEN ISNULL(MVF4Ipi.TaxSum, 0) > 0 THEN MVF4Ipi.TaxSum / ISNULL(IT7.UsefulLife, 1)
                                                                    WHEN ISNULL(MVF4Ipi.AliqIPI, 0) > 0 THEN CAST((ISNULL(MVF4Ipi.AliqIPI, 0) / 100) * ISNULL(OrdDprAmt, 0) AS decimal(19,6))
                                                                    ELSE ISNULL(IT.U_TX_ValorIpiMensal, 0)
                                                               END
                        From [{pCompanyDb}]..ODRN D0 
                            Inner Join
                                [{pCompanyDb}]..DRN2 D2 on D0.DocEntry = D2.DocEntry 
                            Inner Join
                                [{pCompanyDb}]..OITM IT on D2.ItemCode = IT.ItemCode 
                            Inner Join
                                [{pCompanyDb}]..ITM7 IT7 on IT7.ItemCode = IT.ItemCode and D0.DprArea = IT7.DprArea
                            Inner Join
                                [{pCompanyDb}]..OACS AC on D2.AssetClass = AC.Code 
                            LEFT JOIN (
                                 SELECT T1.ItemCode, T0.DocDate, T2.TaxRate as AliqICMS, T0.BPLId, T0.DocEntry, T2.TaxSum
                                        FROM [{pCompanyDb}]..OPCH T0 
                                            INNER JOIN [{pCompanyDb}]..PCH1 T1 ON T1.DocEntry = T0.DocEntry
                                            INNER JOIN [{pCompanyDb}]..PCH4 T2 ON T2.DocEntry = T1.DocEntry AND T2.LineNum = T1.LineNum
                                            INNER JOIN [{pCompanyDb}]..OSTT T3 ON T3.AbsId = T2.staType
                                            INNER JOIN [{pCompanyDb}]..ONFT T4 ON T4.AbsId = T3.NfTaxId
                                                                      AND T4.AbsId = (SELECT
								                                        ec.CategoriaImpostoId
								                                        from EntidadeCategoriaImposto ec
								                                        where ec.EntidadeId = {pEntidadeId}
								                                          and ec.TipoImpostoId = {nfeEntrada})
                                        WHERE T0.CANCELED = 'N'   
                                              And T0.DocEntry = (SELECT MAX(T10.DocEntry)
								                    FROM [{pCompanyDb}]..OPCH T10
								                    INNER JOIN [{pCompanyDb}]..PCH1 T11 ON T11.DocEntry = T10.DocEntry
								                    WHERE T11.ItemCode in (select 
	                                                                        B0.ItemCode
                                                                        from [{pCompanyDb}]..DRN2 B0
                                                                        inner join [{pCompanyDb}]..ODRN B1 on B1.DocEntry = B0.DocEntry 
                                                                        where B1.RefDate between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.ItemCode) AND T10.Canceled = 'N' AND T10.DocDate <= '{dataFim}' AND T11.ItemCode = T1.ItemCode)
                                        ) MVF4Icms ON MVF4Icms.ItemCode = IT.ItemCode AND MVF4Icms.DocDate <= D0.RefDate AND MVF4Icms.BPLId = AC.BPLId 
                            LEFT JOIN (
                                 SELECT T1.ItemCode, T0.DocDate, T2.TaxRate as AliqIPI, T0.BPLId, T0.DocEntry, U.PostTax, T2.TaxSum
                                        FROM [{pCompanyDb}]..OPCH T0 
                                            INNER JOIN [{pCompanyDb}]..PCH1 T1 ON T1.DocEntry = T0.DocEntry
                                            INNER JOIN [{pCompanyDb}]..PCH4 T2 ON T2.DocEntry = T1.DocEntry AND T2.LineNum = T1.LineNum
                                            LEFT JOIN [{pCompanyDb}]..OUSG U ON T1.Usage = U.ID
                                            INNER JOIN [{pCompanyDb}]..OSTT T3 ON T3.AbsId = T2.staType
                                            INNER JOIN [{pCompanyDb}]..ONFT T4 ON T4.AbsId = T3.NfTaxId
                                                                      AND T4.AbsId = (SELECT
								                                        ec.CategoriaImpostoId
								                                        from EntidadeCategoriaImposto ec
								                                        where ec.EntidadeId = {pEntidadeId}
								                                          and ec.TipoImpostoId = {nfceEntrada})
                                        WHERE T0.CANCELED = 'N' 
                                              And T0.DocEntry = (SELECT MAX(T10.DocEntry)
								                    FROM [{pCompanyDb}]..OPCH T10
								                    INNER JOIN [{pCompanyDb}]..PCH1 T11 ON T11.DocEntry = T10.DocEntry
								                    WHERE T11.ItemCode in (select 
	                                                                        B0.ItemCode
                                                                        from [{pCompanyDb}]..DRN2 B0
                                                                        inner join [{pCompanyDb}]..ODRN B1 on B1.DocEntry = B0.DocEntry 
                                                                        where B1.RefDate between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.ItemCode) AND T10.Canceled = 'N' AND T10.DocDate <= '{dataFim}' AND T11.ItemCode = T1.ItemCode)
                                        ) MVF4Ipi ON MVF4Ipi.ItemCode = IT.ItemCode AND MVF4Ipi.DocDate <= D0.RefDate AND MVF4Ipi.BPLId = AC.BPLId AND MVF4Ipi.DocEntry = MVF4Icms.DocEntry
                        Where D0.Canceled = 'N'
                          And IsNull(D2.OrdDprAmt,0) > 0
                          And D0.RefDate between '{dataInicio}' and '{dataFim}' ";

                // Filter for the run-based half, placed before " Union All " for the same reason
                // as in the HANA branch. For id 4 the added text is IsNull(IT."QryGroup4",'') =
                // 'N'.
                if (filtrarQryGroup)
                {
                    var conditions = pQryGroupIds.Select(id =>
                        $"IsNull(IT.\"QryGroup{id}\",'') = 'N'"
                        ).ToList();
                    query += " AND " + string.Join(" AND ", conditions);
                }
                // Joins the two SQL Server halves. The manual SELECT below supplies the same
                // column names through its RefDate and OrdDprAmt aliases.
                query += " Union All ";

                // Manual half in T-SQL: OMDP/MDP1 lines in the period with a positive LineTotal.
                // Account and cost center come from top 1 debit JDT1 lines of D0.TransId, and the
                // tax exclusions are computed from LineTotal with the same branch order as the
                // run-based half.
                query += $@"Select
	                     TipoDepreciacao = 'Depreciação Manual'
	                    ,D0.DocEntry
	                    ,D0.DocNum
	                    ,D0.DprArea
	                    ,RefDate = D0.DocDate 
	                    ,D0.PeriodCat
	                    ,IT.AssetClass
	                    ,AssetClassName = AC.Name
	                    ,D1.ItemCode
	                    ,IT.ItemName
	                    ,OrdDprAmt = D1.LineTotal  
                        ,IsExtrangeiro = ( Case When IsNull(IT.ProductSrc,0) in (1,2,6) Then 1 When IsNull(IT.ProductSrc,0) in (0,3,4,5) Then 0 Else -1 End )
                        ,Placa = IsNull(InventryNo,'')
                        ,Chassi = IsNull(AssetSerNo,'')
                        ,ContaContabil = IsNull(( Select top 1 Account From [{pCompanyDb}]..JDT1 Where TransId = D0.TransId And DebCred = 'D'),'')
                        ,CentroCusto = IsNull(( Select top 1 {GetDimensaoSpedFieldNameJdt1(pDimensaoId)} From [{pCompanyDb}]..JDT1 Where TransId = D0.TransId And DebCred = 'D'),'')
                        ,ValorExclusaoBaseIcmsDepreciacao = CASE 
                                                                    WHEN ISNULL(MVF4Ipi.PostTax, 1) = 0 THEN 0
                                                                    WHEN ISNULL(MVF4Icms.TaxSum, 0) > 0 THEN MVF4Icms.TaxSum / ISNULL(IT7.UsefulLife, 1)
                                                                    WHEN ISNULL(MVF4Icms.AliqICMS, 0) > 0 THEN CAST((ISNULL(MVF4Icms.AliqICMS, 0) / 100) * ISNULL(D1.LineTotal, 0) AS decimal(19,6)) 
                                                                    ELSE ISNULL(IT.U_TX_ValorIcmsMensal, 0)  
                                                            END
			                    ,ValorExclusaoBaseIPIDepreciacao = CASE
                                                                WHEN ISNULL(MVF4Ipi.TaxSum, 0) > 0 THEN MVF4Ipi.TaxSum / ISNULL(IT7.UsefulLife, 1)
                                                                WHEN ISNULL(MVF4Ipi.AliqIPI, 0) > 0 THEN CAST((ISNULL(MVF4Ipi.AliqIPI, 0) / 100) * ISNULL(D1.LineTotal, 0) AS decimal(19,6))
                                                                ELSE ISNULL(IT.U_TX_ValorIpiMensal, 0)
                                                            END
                    From [{pCompanyDb}]..OMDP D0 Inner Join
                       [{pCompanyDb}]..MDP1 D1 on D0.DocEntry = D1.DocEntry 
                    Inner Join
                        [{pCompanyDb}]..OITM IT on D1.ItemCode = IT.ItemCode 
                    Inner Join
                        [{pCompanyDb}]..ITM7 IT7 on IT7.ItemCode = IT.ItemCode and D0.DprArea = IT7.DprArea
                    Inner Join
                        [{pCompanyDb}]..OACS AC on IT.AssetClass = AC.Code 
                    LEFT JOIN (
                            SELECT T1.ItemCode, T0.DocDate, T2.TaxRate AS AliqICMS, T0.BPLId, T0.DocEntry, T2.TaxSum          
                            FROM [{pCompanyDb}]..OPCH T0
                                INNER JOIN [{pCompanyDb}]..PCH1 T1 ON T1.DocEntry = T0.DocEntry
                                INNER JOIN [{pCompanyDb}]..PCH4 T2 ON T2.DocEntry = T1.DocEntry AND T2.LineNum = T1.LineNum
                                INNER JOIN [{pCompanyDb}]..OSTT T3 ON T3.AbsId = T2.staType
                                INNER JOIN [{pCompanyDb}]..ONFT T4 ON T4.AbsId = T3.NfTaxId
                                                          AND T4.AbsId = (SELECT
								                            ec.CategoriaImpostoId
								                            from EntidadeCategoriaImposto ec
								                            where ec.EntidadeId = {pEntidadeId}
								                              and ec.TipoImpostoId = {nfeEntrada})
                            WHERE T0.CANCELED = 'N' 
                                  And T0.DocEntry = (SELECT MAX(T10.DocEntry)
								                    FROM [{pCompanyDb}]..OPCH T10
								                    INNER JOIN [{pCompanyDb}]..PCH1 T11 ON T11.DocEntry = T10.DocEntry
								                    WHERE T11.ItemCode in (select 
	                                                                        B0.ItemCode
                                                                        from [{pCompanyDb}]..MDP1 B0
                                                                        inner join [{pCompanyDb}]..OMDP B1 on B1.DocEntry = B0.DocEntry 
                                                                        where B1.DocDate between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.ItemCode) AND T10.Canceled = 'N' AND T10.DocDate <= '{dataFim}' AND T11.ItemCode = T1.ItemCode)
                        ) MVF4Icms ON MVF4Icms.ItemCode = IT.ItemCode AND MVF4Icms.DocDate <= D0.DocDate AND MVF4Icms.BPLId = AC.BPLId
                    LEFT JOIN (
                            SELECT T1.ItemCode, T0.DocDate, T2.TaxRate AS AliqIPI, T0.BPLId, T0.DocEntry, U.PostTax, T2.TaxSum
                            FROM [{pCompanyDb}]..OPCH T0
                                INNER JOIN [{pCompanyDb}]..PCH1 T1 ON T1.DocEntry = T0.DocEntry
                                INNER JOIN [{pCompanyDb}]..PCH4 T2 ON T2.DocEntry = T1.DocEntry AND T2.LineNum = T1.LineNum
                                LEFT JOIN [{pCompanyDb}]..OUSG U ON T1.Usage = U.ID
                                INNER JOIN [{pCompanyDb}]..OSTT T3 ON T3.AbsId = T2.staType
                                INNER JOIN [{pCompanyDb}]..ONFT T4 ON T4.AbsId = T3.NfTaxId
                                                          AND T4.AbsId = (SELECT
								                            ec.CategoriaImpostoId
								                            from EntidadeCategoriaImposto ec
								                            where ec.EntidadeId = {pEntidadeId}
								                              and ec.TipoImpostoId = {nfceEntrada})
                            WHERE T0.CANCELED = 'N' 
                                  And T0.DocEntry = (SELECT MAX(T10.DocEntry)
								                    FROM [{pCompanyDb}]..OPCH T10
								                    INNER JOIN [{pCompanyDb}]..PCH1 T11 ON T11.DocEntry = T10.DocEntry
								                    WHERE T11.ItemCode in (select 
	                                                                        B0.ItemCode
                                                                        from [{pCompanyDb}]..MDP1 B0
                                                                        inner join [{pCompanyDb}]..OMDP B1 on B1.DocEntry = B0.DocEntry 
                                                                        where B1.DocDate between '{dataInicio}' and '{dataFim}' 
                                                                        group by B0.ItemCode) AND T10.Canceled = 'N' AND T10.DocDate <= '{dataFim}' AND T11.ItemCode = T1.ItemCode)
                        ) MVF4IPi ON MVF4IPi.ItemCode = IT.ItemCode AND MVF4IPi.DocDate <= D0.DocDate AND MVF4IPi.BPLId = AC.BPLId AND MVF4Ipi.DocEntry = MVF4Icms.DocEntry
                    
                Where IsNull(D1.LineTotal,0) > 0
                  And D0.DocDate between '{dataInicio}' and '{dataFim}' ";

                // Item group filter for the SQL Server manual half. It must be appended last
                // because it extends the final WHERE clause.
                if (filtrarQryGroup)
                {
                    var conditions = pQryGroupIds.Select(id =>
                        $"IsNull(IT.\"QryGroup{id}\",'') = 'N'"
                        ).ToList();
                    query += " AND " + string.Join(" AND ", conditions);
                }
            }
            #endregion

            // The result is one batch of text. In the SQL Server dialect it starts with set
            // dateformat, so the caller runs both commands in one call.
            return query;
        }
        /// <summary>
        /// Maps a dimension setting to the JDT1 column used for the manual half's CentroCusto. The
        /// result is spliced into the SQL as is, so it is either a double-quoted column name or the
        /// SQL literal ''. For NaoUsar, or any value outside Dimensao1 to Dimensao5, the subquery
        /// selects min('') and CentroCusto comes back as ''.
        /// </summary>
        public string GetDimensaoSpedFieldNameJdt1(int pDimensionSped)
        {
            // This is SQL text for an empty string literal, used as a placeholder expression in
            // place of a column name.
            string query = "''";

            // The cases compare against Dimensao members cast to int, because the setting arrives
            // as a plain int from Entidade.DimensaoId through GetQuery.
            switch (pDimensionSped)
            {
                case (int)Dimensao.NaoUsar:
                    return query;

                // Dimension 1 maps to ProfitCode here but to OcrCode in the ITM6 variant.
                // Dimensions 2 to 5 use the same OcrCodeN names in both tables.
                case (int)Dimensao.Dimensao1:
                    return $@"""ProfitCode""";

                case (int)Dimensao.Dimensao2:
                    return $@"""OcrCode2""";

                case (int)Dimensao.Dimensao3:
                    return $@"""OcrCode3""";

                case (int)Dimensao.Dimensao4:
                    return $@"""OcrCode4""";

                case (int)Dimensao.Dimensao5:
                    return $@"""OcrCode5""";
                // Unrecognised values fall back to the literal instead of throwing, so any other
                // DimensaoId yields an empty CentroCusto.
                default:
                    return query;
            }
        }
        /// <summary>
        /// Same mapping for the ITM6 lookup in the run-based half, where the value comes from item
        /// rows whose ValidFrom/ValidTo range overlaps the period.
        /// </summary>
        public string GetDimensaoSpedFieldNameItm6(int pDimensionSped)
        {
            string query = "''";

            switch (pDimensionSped)
            {
                case (int)Dimensao.NaoUsar:
                    return query;

                case (int)Dimensao.Dimensao1:
                    return $@"""OcrCode""";

                case (int)Dimensao.Dimensao2:
                    return $@"""OcrCode2""";

                case (int)Dimensao.Dimensao3:
                    return $@"""OcrCode3""";

                case (int)Dimensao.Dimensao4:
                    return $@"""OcrCode4""";

                case (int)Dimensao.Dimensao5:
                    return $@"""OcrCode5""";
                default:
                    return query;
            }
        }
        /// <summary>
        /// Copies one result row into a new model by reading each column through a FieldsName
        /// constant. Each constant has to name a column that both halves of the query return, such
        /// as the RefDate and OrdDprAmt aliases.
        /// </summary>
        private MovimentoAtivoDepreciacao GetMovimento(DataRow movAtivo)
        {
            // DataRow.Field<T> unboxes without converting, so each SQL column type must match:
            // DocEntry and DocNum int, the date DateTime, the amounts decimal, the text columns
            // string. A DBNull in an int, DateTime, decimal or enum field throws, while string
            // fields become null. The 1, 0 or -1 from the IsExtrangeiro CASE is unboxed as
            // AquisicoesGrupoEnum, so the column type must be the enum's underlying type.
            MovimentoAtivoDepreciacao movimentoModel = new MovimentoAtivoDepreciacao
            {
                TipoDepreciacao = movAtivo.Field<string>(FieldsName.TipoDepreciacao),
                DocEntry = movAtivo.Field<int>(FieldsName.DocEntry),
                DocNum = movAtivo.Field<int>(FieldsName.DocNum),
                DepreciationArea = movAtivo.Field<string>(FieldsName.DepreciationArea),
                Data = movAtivo.Field<DateTime>(FieldsName.Data),
                Periodo = movAtivo.Field<string>(FieldsName.Periodo),
                ClasseAtivo = movAtivo.Field<string>(FieldsName.ClasseAtivo),
                ClasseAtivoDesc = movAtivo.Field<string>(FieldsName.ClasseAtivoDesc),
                Item = movAtivo.Field<string>(FieldsName.Item),
                Descricao = movAtivo.Field<string>(FieldsName.Descricao),
                ValorDepreciacao = movAtivo.Field<decimal>(FieldsName.ValorDepreciacao),
                IsExtrangeiro = movAtivo.Field<AquisicoesGrupoEnum>(FieldsName.IsExtrangeiro),
                Placa = movAtivo.Field<string>(FieldsName.Placa),
                Chassi = movAtivo.Field<string>(FieldsName.Chassi),
                ContaContabil = movAtivo.Field<string>(FieldsName.ContaContabil),
                CentroCusto = movAtivo.Field<string>(FieldsName.CentroCusto),
                ValorExclusaoBaseICMSDepreciacao = movAtivo.Field<decimal>(FieldsName.ValorExclusaoBaseICMSDepreciacao),
                ValorExclusaoBaseIPIDepreciacao = movAtivo.Field<decimal>(FieldsName.ValorExclusaoBaseIPIDepreciacao)
            };

            // Each call returns a new instance; GetAll adds it to its list and keeps no other
            // reference.
            return movimentoModel;
        }
    }
}
