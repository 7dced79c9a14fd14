/*
 * Builds and runs a single SQL query that lists non-cancelled documents for one or more entities,
 * and describes the columns of that result for a table adapter. GetDocs picks the document object
 * types and the entities and loads the stored filters once. It then calls GetDocQuery for every
 * entity and object type pair, and each call returns one SELECT ending in UNION ALL. GetDocs joins
 * the pieces, removes the last UNION ALL, adds a date-format prefix outside HANA and runs the
 * text. GetColumns lists the same twelve columns in the same order as the SELECT.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.SqlDialects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.ProcessoReferenciadoFiltros;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.ObjectTypes;
using GaldeZa.DI;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using GaldeZa.Comum;

namespace GaldeZa.DI.ProcessosReferenciado
{
    public class ProcessoService
    {
        /// <summary>
        /// Returns one row per distinct document that matches the filters, across every selected
        /// entity; zero numbers and empty strings switch their filter off, and a null date leaves
        /// that end of the range open.
        /// </summary>
        public DataTable GetDocs(int pCompanyId, string pCardCode, DateTime? pDateStart,
                                DateTime? pDateEnd, int pDocSerial, bool sel, string pNameObj,
                                int pSerialDoc, string pSerieDoc, string pNfmCode, int pModeloDoc, bool matrizConsolidadora, IndicadorOperacaoEnum indicadorOperacao, bool utilizarFiltrosPreExistentes)
        {
            // Ambos takes every document type; any other value narrows the list to the types of a
            // single transaction type through GetDocTypesByTrans.
            var objs = indicadorOperacao == IndicadorOperacaoEnum.Ambos ? DBTaxOne.CreateObject<ObjectId>().GetDocTypes() : indicadorOperacao == IndicadorOperacaoEnum.Entrada ? DBTaxOne.CreateObject<ObjectId>().GetDocTypesByTrans(Obberel.DI.B1.Documents.eTransactionType.Sale) : DBTaxOne.CreateObject<ObjectId>().GetDocTypesByTrans(Obberel.DI.B1.Documents.eTransactionType.Purchase);

            // With matrizConsolidadora, the code uses the entities whose MatrizConsolidadora
            // equals pCompanyId; otherwise pCompanyId 0 selects every entity, and any other value
            // selects only the entity with that ID.
            var empresas = matrizConsolidadora ? DBTaxOne.GetAll<Entidade>().Where(c => c.MatrizConsolidadora == pCompanyId) :
                DBTaxOne.GetAll<Entidade>().Where(c => (pCompanyId) == 0 || c.ID == pCompanyId);

            var q = string.Empty;
            // Filters are read once for pCompanyId, and the same set goes into the query of every
            // entity, consolidated ones included.
            var todosFiltros = AppExtentions.Resolve<ITodosOsProcessosReferenciadosFiltros>(this).ObterPorEntidade(pCompanyId);

            // Example: two entities and three object types give six SELECT blocks joined by UNION
            // ALL, grouped by entity.
            foreach (var entidade in empresas)
            {
                foreach (var obj in objs)
                    q += GetDocQuery(entidade, pCardCode, obj, pDateStart, pDateEnd, pDocSerial, pNameObj,
                                     pSerialDoc, pSerieDoc, pNfmCode, pModeloDoc, todosFiltros, utilizarFiltrosPreExistentes);
            }

            // Date literals in the WHERE clause are written as yyyy-MM-dd, so SQL Server gets SET
            // DATEFORMAT YMD first; HANA gets no prefix.
            q = (Obberel.DI.Connection.Instance.IsHana ? @"" : @"SET DATEFORMAT YMD;") + q;
            // Every block ends with UNION ALL, so the last one is cut off to leave a complete
            // statement; with no entities or no types, the text is only the prefix.
            q = q.EndsWith(" UNION ALL ") ? q.Substring(0, q.LastIndexOf(" UNION ALL ")) : q;

            // Runs the combined text with no parameters, because every value is already inlined.
            DataTable table = Obberel.DI.Connection.Instance.SqlServerQuery(q, null);
            // Clears ReadOnly on every column so values in the returned table can be changed.
            for (var i = 0; i < table.Columns.Count; i++)
            {
                table.Columns[i].ReadOnly = false;
            }

            return table;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string EscapeSql(string value) => value?.Replace("'", "''");

        /// <summary>
        /// Builds one SELECT block for a single entity and object type from that entity's company
        /// database, and returns it with a trailing UNION ALL for GetDocs to join.
        /// </summary>
        private string GetDocQuery(Entidade entidade, string pCardCode, ObjectId pObjTpe, DateTime? pDateStart,
                                 DateTime? pDateEnd, int pDocSerial, string pNameObj, int pSerialDoc,
                                 string pSerieDoc, string pNfmCode, int pModeloDoc, IEnumerable<ProcessoReferenciadoFiltro> todosFiltros, bool utilizarFiltrosPreExistentes)
        {
            var sqlGenerator = SqlDialectFactory.Generator;
            // The header table is "O" plus the type's suffix, the line table is the suffix plus
            // "1", and all four tables are qualified with the entity's CompanyDb.
            var tb_Os = sqlGenerator.MakeFullTableName(entidade.CompanyDb, string.Concat("O", pObjTpe.TableSuffix));
            var tb_onfm = sqlGenerator.MakeFullTableName(entidade.CompanyDb, "ONFM");
            var tb_objectId = sqlGenerator.MakeFullTableName(entidade.CompanyDb, "ObjectID");
            var tb_OsN1 = sqlGenerator.MakeFullTableName(entidade.CompanyDb, string.Concat(pObjTpe.TableSuffix, "1"));
            // T2 is the header, T3 the ONFM row joined on Model, T4 the ObjectID row joined on
            // ObjType, and T5 the lines; DISTINCT folds the one row per line back to one per
            // document. The entity ID is written as a literal BPLId column so each row shows its
            // entity, and the columns follow the order of GetColumns. WHERE 1=1 AND lets each
            // condition be appended with a trailing AND.
            string newQ = string.Format(@"        

            SELECT DISTINCT 
	             {0} as {1}
	            , T2.{2}
	            , T4.{3}
	            , T2.{4}
	            , T2.{5}
	            , T2.{6}
	            , T2.{7}
	            , T2.{8}
	            , T3.{9}
	            , T2.{10}
	            , T2.{11}
	            , T2.{12}
              FROM {13} T2 INNER JOIN {14} T3 ON T2.{15} = T3.{16} 
             INNER JOIN {17} T4 ON T2.{18} = T4.{19} 
             INNER JOIN {20} T5 ON T2.{21} = T5.{22}
             WHERE 1=1 AND ", entidade.ID, sqlGenerator.SetQuote("BPLId"), sqlGenerator.SetQuote("DocEntry"), sqlGenerator.SetQuote("Name"), sqlGenerator.SetQuote("DocDate"), sqlGenerator.SetQuote("CardCode"), sqlGenerator.SetQuote("CardName"),
                                                sqlGenerator.SetQuote("Serial"), sqlGenerator.SetQuote("SeriesStr"), sqlGenerator.SetQuote("NfmName"), sqlGenerator.SetQuote("ObjType"), sqlGenerator.SetQuote("Model"), sqlGenerator.SetQuote("DocType"),
                                                tb_Os, tb_onfm, sqlGenerator.SetQuote("Model"), sqlGenerator.SetQuote("AbsEntry"), tb_objectId, sqlGenerator.SetQuote("ObjType"), sqlGenerator.SetQuote("Code"),
                                                tb_OsN1, sqlGenerator.SetQuote("DocEntry"), sqlGenerator.SetQuote("DocEntry"));


            newQ += @"  T2." + sqlGenerator.SetQuote("CANCELED") + @" ='N' AND ";
            // Keeps documents of the entity's BusinessPlaceId, and also those whose BPLId is 0 or
            // NULL.
            newQ += string.Format(@"(T2.{0} = {1} OR T2.{2} = 0 OR T2.{3} IS NULL) AND ",
                    sqlGenerator.SetQuote("BPLId"), entidade.BusinessPlaceId, sqlGenerator.SetQuote("BPLId"), sqlGenerator.SetQuote("BPLId"));


            // Each optional condition is skipped for null or empty strings and for zero numbers;
            // strings go through EscapeSql, and numbers are inlined as they are.
            if (!string.IsNullOrEmpty(pCardCode))
            {
                newQ += @"T2." + sqlGenerator.SetQuote("CardCode") + @" = '" + EscapeSql(pCardCode) + @"' AND ";
            }
            if (pDateStart.HasValue)
            {
                // Only the date part is written, so the time of pDateStart and pDateEnd is
                // dropped.
                newQ += string.Format(@"T2.{0} >= '{1:yyyy-MM-dd}' AND ",
                       sqlGenerator.SetQuote("DocDate"), pDateStart);
            }
            if (pDateEnd.HasValue)
            {
                newQ += string.Format(@"T2.{0} <= '{1:yyyy-MM-dd}' AND ",
                       sqlGenerator.SetQuote("DocDate"), pDateEnd);
            }
            if (pDocSerial != 0)
            {
                newQ += string.Format(@"T2.{0} = {1} AND ",
                       sqlGenerator.SetQuote("DocEntry"), pDocSerial);
            }
            if (!string.IsNullOrEmpty(pSerieDoc))
            {
                newQ += @"T2." + sqlGenerator.SetQuote("SeriesStr") + @" = '" + EscapeSql(pSerieDoc) + @"' AND ";
            }
            if (!string.IsNullOrEmpty(pNfmCode))
            {
                newQ += @"T3." + sqlGenerator.SetQuote("NfmCode") + @" = '" + EscapeSql(pNfmCode) + @"' AND ";
            }
            if (pModeloDoc != 0)
            {
                newQ += string.Format(@"T2.{0} = {1} AND ",
                       sqlGenerator.SetQuote("Model"), pModeloDoc);
            }
            if (pSerialDoc != 0)
            {
                newQ += string.Format(@"T2.{0} = {1} AND ",
                       sqlGenerator.SetQuote("Serial"), pSerialDoc);
            }
            if (!string.IsNullOrEmpty(pNameObj))
            {
                newQ += @"T2." + sqlGenerator.SetQuote("DocType") + @" = '" + EscapeSql(pNameObj) + @"' AND ";
            }
            // This condition is always added and excludes documents with Model 0.
            newQ += string.Format(@"T2.{0} != {1} AND ", sqlGenerator.SetQuote("Model"), 0);

            #region Filtros
            // Stored filters apply only when utilizarFiltrosPreExistentes is set. Codes of one
            // filter type are ORed in an IN list and the different types are ANDed, so two CFOP
            // filters A and B give T5.CFOPCode IN ('A','B').
            if (utilizarFiltrosPreExistentes)
            {
                //FiltroCfop
                if (todosFiltros.Any(x => x.TipoFiltroEnum == TipoFiltroEnum.CFOP))
                {
                    var cfops = todosFiltros.Where(x => x.TipoFiltroEnum == TipoFiltroEnum.CFOP).Select(x => x.RelacaoCodigo);
                    newQ += @"T5." + sqlGenerator.SetQuote("CFOPCode") + @" IN (" + string.Join(",", cfops.Select(x => "'" + EscapeSql(x) + "'")) + ") AND ";
                }

                //FiltroCST
                if (todosFiltros.Any(x => x.TipoFiltroEnum == TipoFiltroEnum.CST))
                {
                    var csts = todosFiltros.Where(x => x.TipoFiltroEnum == TipoFiltroEnum.CST).Select(x => x.RelacaoCodigo);
                    // A line passes when either its PIS CST or its COFINS CST is in the list,
                    // hence the parentheses around the OR.
                    newQ += @"(T5." + sqlGenerator.SetQuote("CSTfPIS") + @" IN (" + string.Join(",", csts.Select(x => "'" + EscapeSql(x) + "'")) + ")";
                    newQ += @" OR T5." + sqlGenerator.SetQuote("CSTfCOFINS") + @" IN (" + string.Join(",", csts.Select(x => "'" + EscapeSql(x) + "'")) + ")) AND ";
                }

                //FiltroUtilizacao
                if (todosFiltros.Any(x => x.TipoFiltroEnum == TipoFiltroEnum.UtilizacaoDocumentoId))
                {
                    // Usage codes are converted to int and written unquoted.
                    var utilizacaoIds = todosFiltros.Where(x => x.TipoFiltroEnum == TipoFiltroEnum.UtilizacaoDocumentoId).Select(x => x.RelacaoCodigo.To<int>());
                    newQ += @"T5." + sqlGenerator.SetQuote("Usage") + @" IN (" + string.Join(",", utilizacaoIds) + ") AND ";
                }
            }
            #endregion

            // TrimEnd removes any trailing run of spaces and the letters A, N and D, not the
            // literal word AND. It leaves the last condition intact because that condition always
            // ends in 0 or a closing parenthesis.
            newQ = newQ.TrimEnd(' ', 'A', 'N', 'D', ' ');

            // GetDocs looks for this trailing UNION ALL and removes it from the final block.
            newQ += @" 
                      UNION ALL ";

            return newQ;
        }

        /// <summary>
        /// Describes the twelve columns of the GetDocs result in SELECT order; BPLId is a search
        /// field preset to companyId, and the T3 and T4 aliases match those in GetDocQuery.
        /// </summary>
        public TableAdapterFieldCollection GetColumns(int companyId) => new TableAdapterFieldCollection()
        {
            new TableAdapterField("BPLId", "Empresa", DbType.Int32) { FieldType = eFieldType.Search, Value = companyId },
            new TableAdapterField(Document.FieldsName.DocEntry,  "Número do Documento", DbType.Int32),
            new TableAdapterField(ObjectId.FieldsName.Name,  "Tipo Documento", DbType.String) { TableAlias = "T4" },
            new TableAdapterField(Document.FieldsName.DocDate,  Document.Description.DocDate, DbType.DateTime),
            new TableAdapterField(Document.FieldsName.CardCode,  "Cód. PN", DbType.String),
            new TableAdapterField(Document.FieldsName.CardName,  "Nome do PN", DbType.String),
            new TableAdapterField(Document.FieldsName.Serial,  "Número da Nota", DbType.String),
            new TableAdapterField(Document.FieldsName.SeriesStr,  "Série da Nota", DbType.String),
            new TableAdapterField(DocumentModel.FieldsName.NfmName,  "Modelo da Nota", DbType.String){ TableAlias = "T3" },
            new TableAdapterField(Document.FieldsName.ObjType, "ObjType", DbType.Int32),
            new TableAdapterField(Document.FieldsName.Model,  "Cód. Modelo Nota", DbType.Int32),
            new TableAdapterField(Document.FieldsName.DocType,  "Modelo do Documento", DbType.String)
        };


    }
}
