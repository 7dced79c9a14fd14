/*
 * Builds and runs queries that list NFS-e document records together with their source document,
 * owning entity and tax extension, and reads related history and records by batch or RPS number.
 * The public list methods resolve the entities to search, then add one subquery from a private
 * GetDocQuery overload for each pair of company database and document type with code 13 or 15.
 * They wrap those subqueries in an outer query aliased T_AL that is filtered by entity ID and run
 * through SqlDialectFactory and Connection.Instance. GetCollumns supplies the projected fields,
 * and its table aliases T0 to T3 must match the aliases the join builders use.
 */
namespace GaldeZa.DI.Nfse
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Obberel.DI;
    using Obberel.DI.B1.Documents;
    using Obberel.DI.SqlDialects;
    using GaldeZa.DI.Entidades;
    using GaldeZa.Nfse;
    using TaxOne.Tipos;

    /// <summary>
    /// The follow up service.
    /// </summary>
    public class FollowUpService
    {
        /// <summary>
        /// The get docs by follow up.
        /// </summary>
        /// <param name="paramentros">
        /// The parametros.
        /// </param>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        public DataTable GetDocsByFollowUp(ParametrosNfse paramentros)
        {
            // Outer query that selects every field of its internal subqueries under alias T_AL; it
            // has no table of its own, only the subqueries added below.
            var retorno = new TableQuery();


            // Only object types with code 13 or 15 are kept, so each company database gets exactly
            // two subqueries if both codes exist in that table.
            var docType = DBTaxOne.GetAll<ObjectTypes.ObjectId>()
                             .Where(c => c.Code == 13 || c.Code == 15);

            // A CompanyId of 0 means no company filter: every Entidade is passed to
            // EntityHelper.GetEntities with the company database and user name, and only the
            // entities it returns are searched.
            var entidades = Helpers.EntityHelper.GetEntities(DBTaxOne.GetAll<Entidade>().Where(c => paramentros.CompanyId == 0 || c.ID == paramentros.CompanyId).ToList(), paramentros.CompanyDb, paramentros.UserName);
            retorno.Fields.AllFields = true;
            retorno.Alias = "T_AL";


            // With no entities there is nothing to query, so callers get null instead of an empty
            // table and must check for it.
            if (entidades.ToList().Any() == false)
            {
                return null;
            }

            // Entities are grouped by company database so each database is queried once per
            // document type; for example, entities 1 and 3 in database A and entity 2 in database
            // B give [{A,[1,3]},{B,[2]}].
            var comapanys =
            entidades.GroupBy(x => x.CompanyDb).Select(x => new { CompanyDb = x.Key, Ids = x.Select(d => d.ID).ToArray() }).ToList();


            // One subquery per company and document type; two databases and two types give four
            // internal queries.
            foreach (var company in comapanys)
            {
                foreach (var objType in docType)
                {
                    // Each subquery receives the whole parameter object, so every filter in
                    // paramentros applies to every company and type.
                    retorno.InternalQuery.Add(this.GetDocQuery(company.CompanyDb, objType, paramentros));
                }
            }

            // The IDs are flattened across companies, so the example above gives [1,3,2] for the
            // outer entity filter.
            var ids =

                comapanys.SelectMany(x => x.Ids).ToArray();

            var docs = DBTaxOne.CreateObject<Doc>();
            var docsTax = new DocumentTaxExtension();
            var docs2 = DBTaxOne.CreateObject<Doc>();

            // The outer filter uses the EntityId column of Doc, which the subqueries project
            // through GetCollumns, and it limits rows to the entities resolved above.
            retorno.Where.Add(new QueryParam(docs.Collumns[Doc.FieldsName.EntityId], eCondition.In, ids));

            

                // Empty pieces are dropped before trimming, so "SP,,RJ" gives the two states SP
                // and RJ.
                string[] ufs = paramentros.Uf.Split(',').Where(x=> string.IsNullOrEmpty(x) == false).Select(c=> c.SafeTrim()).ToArray();

                // The State filter is added only when at least one state was given; with none,
                // rows from every state are returned.
                if (ufs.Any())
                {
                    // This outer filter refers to the tax extension State column, which is
                    // projected in each subquery only because that overload calls GetCollumns with
                    // its default of true.
                    retorno.Where.Add(new QueryParam(docsTax.Collumns[DocumentTaxExtension.FieldsName.State], eCondition.In, ufs));
                }
            

            // The generator turns the query tree into a pair, and both items are handed to
            // SqlServerQuery as they are.
            var query = SqlDialectFactory.Generator.GetSelectStatment(retorno);

            return Connection.Instance.SqlServerQuery(query.Item1, query.Item2);
        }

        /// <summary>
        /// Builds one subquery for a single company database and document type, joining NFS-e
        /// records (T0) to the source document (T1), the entity (T2) and the tax extension (T3),
        /// then adds each filter from parametros that holds a value.
        /// </summary>
        private TableQuery GetDocQuery(string pCompanyDb, ObjectTypes.ObjectId pObjTpe, ParametrosNfse parametros)
        {
            // Document and DocumentTaxExtension are bound to the company database and object type,
            // so each subquery reads that company's tables for that type.
            var doc = new Document(pCompanyDb, (eDocumentObjectType)pObjTpe.Code);
            var docNfse = DBTaxOne.CreateObject<Doc>();
            var entidade = DBTaxOne.CreateObject<Entidade>();

            // The field list comes from GetCollumns with State included, whose T0 to T3 aliases
            // line up with the aliases given to the tables here.
            var retorno = new TableQuery(docNfse, false, "T0") { Fields = this.GetCollumns() };

            var docsTax = new DocumentTaxExtension(pCompanyDb, (eDocumentObjectType)pObjTpe.Code);
            var tableDocTax = new TableQuery(docsTax, false, "T3");
            var listJoin = retorno.Joins;

            // The source document is matched on both DocEntry and object type, because a DocEntry
            // value alone can repeat across document types.
            listJoin.Add(new Join(new TableQuery(doc, false, "T1"), new WhereCollection() {
                                                                                                   new QueryParam(doc.Collumns[Document.FieldsName.DocEntry]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.DocEntry]) },
                                                                                                   new QueryParam(doc.Collumns[Document.FieldsName.ObjType]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.DocType]) }
            }));

            listJoin = retorno.Joins;

            // The entity join also requires the entity's CompanyDb to equal this subquery's
            // database, so an entity from another company cannot match these documents.
            listJoin.Add(new Join(new TableQuery(entidade, false, "T2"), new WhereCollection() {
                                                                                                   new QueryParam(entidade.Collumns[Entidade.FieldsName.ID]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.EntityId]) },
                                                                                                   new QueryParam(entidade.Collumns[Entidade.FieldsName.CompanyDb], pCompanyDb)
            }));

            listJoin = retorno.Joins;
            // The tax extension is matched to the source document by DocEntry only; its table is
            // already bound to this object type.
            listJoin.Add(new Join(tableDocTax, new WhereCollection() { new QueryParam(docsTax.Collumns[DocumentTaxExtension.FieldsName.DocEntry]) { Value1Column = new QueryParam(doc.Collumns[Document.FieldsName.DocEntry]) } }));

            // Only the last join added, the tax extension, is set to inner join here, so documents
            // without a tax extension row are left out.
            retorno.Joins.Last().RelationShip = eJoinRelationShip.InnerJoin;

            if (string.IsNullOrEmpty(parametros.CardCode) == false)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.CardCode], parametros.CardCode));

            }
            // Either bound being later than DateTime.MinValue adds the date filter, and both
            // bounds are passed to one parameter, including an unset one.
            if (parametros.DateStart > DateTime.MinValue || parametros.DateEnd > DateTime.MinValue)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.DocDate], parametros.DateStart, parametros.DateEnd));
            }
            // A positive final serial makes a range: DocSerial 100 and DocSerialFinal 150 give
            // Serial BETWEEN 100 AND 150.
            if (parametros.DocSerialFinal > 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.Serial], eCondition.Between, parametros.DocSerial, parametros.DocSerialFinal));
            }
            // An owner code takes precedence over a single serial: with CodigoTitular 7, DocSerial
            // 100 and no final serial, only OwnerCode = 7 is added and the serial is ignored.
            if (parametros.CodigoTitular > 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.OwnerCode], parametros.CodigoTitular));
            }
            else if (parametros.DocSerial != 0 && parametros.DocSerialFinal <= 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.Serial], parametros.DocSerial));

            }
            if (parametros.BatchId != 0)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.BatchId], parametros.BatchId));
            }
            // DocStatusEnum.None means any status; any other value is compared as its integer
            // form.
            if (parametros.Status != DocStatusEnum.None)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.StatusId], parametros.Status.To<int>()));
            }
            if (parametros.NumRps != 0)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.NumRPS], parametros.NumRps));
            }
            // Only true narrows the results; false leaves records that need or don't need printing
            // alike.
            if (parametros.ExigeNfseImpressa)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.ExigeImpressao], true));
            }
            if (parametros.ValorTotalMin > 0 || parametros.ValorTotalMax > 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.DocTotal], parametros.ValorTotalMin, parametros.ValorTotalMax));
            }
            // IsZeroOrNull treats both 0 and a missing DocEntry as no filter.
            if (parametros.DocEntry.IsZeroOrNull() == false)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.DocEntry], parametros.DocEntry));
            }
            if (parametros.TipoDocumento.IsZeroOrNull() == false)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.ObjType], parametros.TipoDocumento));
            }
            if (string.IsNullOrEmpty(parametros.ChaveNfse) == false)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.KeyNfe], parametros.ChaveNfse));
            }
            // The IsText filter is always added, so every result has IsText equal to the given
            // flag, whether true or false.
            retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.IsText], parametros.pIsText));
            if (string.IsNullOrEmpty(parametros.CardName) == false)
            {
                // A Like condition is used for the business partner name; any wildcard placement
                // is left to QueryParam.
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.CardName], eCondition.Like, parametros.CardName));

            }
            if (string.IsNullOrEmpty(parametros.CpfCnpj) == false)
            {
                // Accents and symbols are removed only to count characters: "12.345.678/0001-90"
                // has 14 left, so TaxId0 is used, while "123.456.789-09" has 11, so TaxId4 is
                // used.
                var isCnpj = parametros.CpfCnpj.NoAccents().NoSimbols().Length > 11;

                // The value compared is the raw CpfCnpj text, not the stripped form used for the
                // length test.
                retorno.Where.Add(new QueryParam(isCnpj ? docsTax.Collumns[DocumentTaxExtension.FieldsName.TaxId0] : docsTax.Collumns[DocumentTaxExtension.FieldsName.TaxId4], parametros.CpfCnpj));
            }


            return retorno;
        }

        /// <summary>
        /// The get doc hist.
        /// </summary>
        /// <param name="pBatchID">
        /// The p batch id.
        /// </param>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        public DataTable GetDocHist(long pBatchID)
        {
            // History rows are read directly through the DocHist object, not through the SQL
            // generator used by the list methods.
            var histType = DBTaxOne.CreateObject<DocHist>();
            var reqTable = new TableQuery(histType, false);
            reqTable.Where.Add(new QueryParam(histType.Collumns[DocHist.FieldsName.BatchId], pBatchID));
            // Rows are ordered by DateAdd descending, so the newest history entry of the batch
            // comes first.
            reqTable.OrderBy.Add(new OrderBy(new QueryParam(histType.Collumns[DocHist.FieldsName.DateAdd]), eOrder.DESC));

            return histType.GetData(reqTable);
        }

        /// <summary>
        /// Field list projected by the subqueries; the tables are new objects used only to obtain
        /// fields under aliases T0 to T3, which must equal the aliases in both GetDocQuery
        /// overloads.
        /// </summary>
        public TableAdapterFieldCollection GetCollumns(bool addState = true)
        {
            var docs2 = new Doc();
            var doc = new Document();
            var entidade = DBTaxOne.CreateObject<Entidade>();
            var docsTax = new DocumentTaxExtension();

            var tableDPS = new TableQuery(docs2, true, "T0");
            var tableDoc = new TableQuery(doc, true, "T1");

            var tableEntidade = new TableQuery(entidade, true, "T2");

            var tableTax = new TableQuery(docsTax, true, "T3");

            // Fields come from all four aliases, so a subquery using this list has to join all of
            // T0 to T3.
            var retorno = new TableAdapterFieldCollection


            {
                tableDPS.Fields[Doc.FieldsName.BatchId],
                tableDPS.Fields[Doc.FieldsName.ExigeImpressao],
                tableDoc.Fields[Document.FieldsName.DocTotal],
                tableDoc.Fields[Document.FieldsName.NfeValue],
                tableDPS.Fields[Doc.FieldsName.StatusId],
                tableDPS.Fields[Doc.FieldsName.EntityId],
                tableEntidade.Fields[Entidade.FieldsName.RazaoSocial],
                tableEntidade.Fields[Entidade.FieldsName.NomeFantasia],
                tableEntidade.Fields[Entidade.FieldsName.CNPJ],
                tableDPS.Fields[Doc.FieldsName.DocType],
                tableDPS.Fields[Doc.FieldsName.KeyNfe],
                tableDPS.Fields[Doc.FieldsName.CreateDate],
                tableDPS.Fields[Doc.FieldsName.NumRPS],
                tableDoc.Fields[Document.FieldsName.SeriesStr],
                tableDPS.Fields[Doc.FieldsName.DocEntry],
                tableDoc.Fields[Document.FieldsName.DocNum],
                tableDPS.Fields[Doc.FieldsName.SerialNfSe],
                tableDoc.Fields[Document.FieldsName.Serial],
                tableDoc.Fields[Document.FieldsName.DocDate],
                tableDoc.Fields[Document.FieldsName.TaxDate],
                tableDoc.Fields[Document.FieldsName.CardCode],
                tableDoc.Fields[Document.FieldsName.CardName],
                tableDoc.Fields[Document.FieldsName.CANCELED],
                tableDPS.Fields[Doc.FieldsName.BatchIdUpdated],
                tableDPS.Fields[Doc.FieldsName.BatchGroupedId],
                tableDoc.Fields[Document.FieldsName.OwnerCode],
                tableDPS.Fields[Doc.FieldsName.DataAutorizacao],
                tableDPS.Fields[Doc.FieldsName.RpsCustomizado],
                tableDoc.Fields[Document.FieldsName.DocStatus],
                tableTax.Fields[DocumentTaxExtension.FieldsName.TaxId0],
                tableTax.Fields[DocumentTaxExtension.FieldsName.TaxId4],
                tableDPS.Fields[Doc.FieldsName.StatusWebClientId],
                tableDPS.Fields[Doc.FieldsName.EmissorDaAutorizacao],
                tableDPS.Fields[Doc.FieldsName.SerieCustomizada],
                tableDPS.Fields[Doc.FieldsName.AliquotaIssSap],
                tableDPS.Fields[Doc.FieldsName.AliquotaIssNfseNacional],
                tableDPS.Fields[Doc.FieldsName.CalcularImpostosManualmente],
                tableDPS.Fields[Doc.FieldsName.CalculoManualDePisCofins]
             
            };

            // State is added last and only on request; the loose-parameter GetDocQuery passes
            // false because its outer query never filters on State.
            if (addState)
            {
                retorno.Add(tableTax.Fields[DocumentTaxExtension.FieldsName.State]);
            }
            
            return retorno;
        }

        /// <summary>
        /// The get last doc by rps.
        /// </summary>
        /// <param name="entidade">
        /// The entidade.
        /// </param>
        /// <param name="numRps">
        /// The num rps.
        /// </param>
        /// <returns>
        /// The <see cref="Doc"/>.
        /// </returns>
        public Doc GetLastDocByRps(Entidade entidade, long numRps)
        {
            // The newest record awaiting return for this entity and RPS number is looked up.
            var req = DBTaxOne.CreateObject<Doc>();
            var reqTable = new TableQuery(req, false);
            reqTable.Where.Add(new QueryParam(req.Collumns[Doc.FieldsName.NumRPS], numRps));
            reqTable.Where.Add(new QueryParam(req.Collumns[Doc.FieldsName.EntityId], entidade.ID));
            // Only records in status AwaintingReturn match, so an RPS whose record is in another
            // status yields nothing.
            reqTable.Where.Add(new QueryParam(req.Collumns[Doc.FieldsName.StatusId], DocStatusEnum.AwaintingReturn.To<int>()));
            // CreateDate descending makes FirstOrDefault pick the most recently created match, or
            // null when none exists.
            reqTable.OrderBy.Add(new OrderBy(new QueryParam(req.Collumns[Doc.FieldsName.CreateDate]), eOrder.DESC));

            return req.FillCollection<Doc>(reqTable, null).FirstOrDefault();
        }
         
        /// <summary>
        /// Smaller field list using only NFS-e record columns under alias T0, so a query using it
        /// needs no joins.
        /// </summary>
        public TableAdapterFieldCollection GetCollumnsImp()
        {
            var docs2 = new Doc();
                 
            var tableDPS = new TableQuery(docs2, true, "T0"); 

            var retorno = new TableAdapterFieldCollection
            {
                tableDPS.Fields[Doc.FieldsName.BatchId],
                tableDPS.Fields[Doc.FieldsName.StatusId],
                tableDPS.Fields[Doc.FieldsName.DocType],
                tableDPS.Fields[Doc.FieldsName.SerialNfSe],
                tableDPS.Fields[Doc.FieldsName.KeyNfe],
                tableDPS.Fields[Doc.FieldsName.CreateDate],
                tableDPS.Fields[Doc.FieldsName.NumRPS],
                tableDPS.Fields[Doc.FieldsName.DocEntry] 
                  };
            return retorno;
        }

        /// <summary>
        /// The get docs.
        /// </summary>
        /// <param name="batchIds">
        /// The batch ids.
        /// </param>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        public DataTable GetDocs(List<long> batchIds)
        {

            var docs2 = DBTaxOne.CreateObject<Doc>();
            var tableDPS = new TableQuery(docs2, false);
            // Every record whose BatchId is in the list is selected, with all columns of the Doc
            // table and no joins.
            tableDPS.Where.Add(new QueryParam(docs2.Collumns[Doc.FieldsName.BatchId], eCondition.In, batchIds.ToArray()));
            // Ascending BatchId keeps the rows of each batch together in the result.
            tableDPS.OrderBy.Add(new OrderBy(new QueryParam(docs2.Collumns[Doc.FieldsName.BatchId]), eOrder.ASC));
            var query = SqlDialectFactory.Generator.GetSelectStatment(tableDPS);
            return Connection.Instance.SqlServerQuery(query.Item1, query.Item2);
        }

        /// <summary>
        /// The get docs.
        /// </summary>
        /// <param name="pCompanyId">
        /// The p company id.
        /// </param>
        /// <param name="pCardCode">
        /// The p card code.
        /// </param>
        /// <param name="pDateStart">
        /// The p date start.
        /// </param>
        /// <param name="pDateEnd">
        /// The p date end.
        /// </param>
        /// <param name="pDocSerial">
        /// The p doc serial.
        /// </param>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        public DataTable GetDocs(
            int pCompanyId,
            string pCardCode,
            DateTime? pDateStart,
            DateTime? pDateEnd,
            long pDocSerial,
            long pDocSerialFinal,
            long pBathId,
            DocStatusEnum pStatus,
            string companyDb,
            string userName,
            bool pExigeNfImpressa = false,
            bool pIsText = false,
            long numRps = 0,
            int codigoTitular = 0)
        {
            // Same outer query shape as GetDocsByFollowUp, but the filters arrive as separate
            // arguments and there is no state filter.
            var retorno = new TableQuery();


            var docType = DBTaxOne.GetAll<ObjectTypes.ObjectId>()
                .Where(c => c.Code == 13 || c.Code == 15);

            // As above, a company ID of 0 searches every entity that EntityHelper.GetEntities
            // returns for this database and user.
            var entidades = Helpers.EntityHelper.GetEntities(DBTaxOne.GetAll<Entidade>().Where(c => pCompanyId == 0 || c.ID == pCompanyId).ToList(), companyDb, userName);
            retorno.Fields.AllFields = true;
            retorno.Alias = "T_AL";


            // No entities means null, not an empty table.
            if (!entidades.Any())
            {
                return null;
            }

            var comapanys =
                entidades.GroupBy(x => x.CompanyDb)
                    .Select(x => new { CompanyDb = x.Key, Ids = x.Select(d => d.ID).ToArray() }).ToList();


            foreach (var company in comapanys)
            {
                foreach (var objType in docType)
                {
                    // Each company and document type pair gets its own subquery built from the
                    // same arguments.
                    retorno.InternalQuery.Add(
                        GetDocQuery(
                            company.CompanyDb,
                            objType,
                            pCardCode,
                            pDateStart,
                            pDateEnd,
                            pDocSerial,
                            pDocSerialFinal,
                            pBathId,
                            pStatus,
                            pExigeNfImpressa,
                            pIsText,
                            numRps,
                            codigoTitular));
                }
            }

            var ids = comapanys
                .SelectMany(x => x.Ids).ToArray();

            var docs = DBTaxOne.CreateObject<Doc>();

            // Restricts the combined rows to the resolved entities' IDs, taken from all companies.
            retorno.Where.Add(new QueryParam(docs.Collumns[Doc.FieldsName.EntityId], eCondition.In, ids));

            var query = SqlDialectFactory.Generator.GetSelectStatment(retorno);


            return Connection.Instance.SqlServerQuery(query.Item1, query.Item2);
        }

        /// <summary>
        /// The get doc query.
        /// </summary>
        /// <param name="pCompanyDb">
        /// The p company db.
        /// </param>
        /// <param name="pObjTpe">
        /// The p obj tpe.
        /// </param>
        /// <param name="pCardCode">
        /// The p card code.
        /// </param>
        /// <param name="pDateStart">
        /// The p date start.
        /// </param>
        /// <param name="pDateEnd">
        /// The p date end.
        /// </param>
        /// <param name="pDocSerial">
        /// The p doc serial.
        /// </param>
        /// <param name="pBathId">
        /// The p bath id.
        /// </param>
        /// <param name="pStatus">
        /// The p status.
        /// </param>
        /// <param name="pExigeNfImpressa">
        /// The p exige nf impressa.
        /// </param>
        /// <param name="pIsText">
        /// The p is text.
        /// </param>
        /// <param name="numRps">
        /// The num Rps.
        /// </param>
        /// <param name="codigoTitular">
        /// The p document owner Code.
        /// </param>
        /// <returns>
        /// The <see cref="TableQuery"/>.
        /// </returns>
        private TableQuery GetDocQuery(
            string pCompanyDb,
            ObjectTypes.ObjectId pObjTpe,
            string pCardCode,
            DateTime? pDateStart,
            DateTime? pDateEnd,
            long pDocSerial,
            long pDocSerialFinal,
            long pBathId,
            DocStatusEnum pStatus,
            bool pExigeNfImpressa,
            bool pIsText,
            long numRps = 0,
            int codigoTitular = 0)
        {
            // Loose-parameter version of the subquery builder; it offers fewer filters than the
            // ParametrosNfse overload and projects fields without State.
            var doc = new Document(pCompanyDb, (eDocumentObjectType)pObjTpe.Code);
            var docNfse = DBTaxOne.CreateObject<Doc>();
            var entidade = DBTaxOne.CreateObject<Entidade>();

            // GetCollumns(false) leaves State out, which is consistent with the outer query in
            // this path never filtering on it.
            var retorno = new TableQuery(docNfse, false, "T0") { Fields = this.GetCollumns(false) };

            var docsTax = new DocumentTaxExtension(pCompanyDb, (eDocumentObjectType)pObjTpe.Code);
            var tableDocTax = new TableQuery(docsTax, false, "T3");
            var listJoin = retorno.Joins;

            // The source document is matched on DocEntry and object type so documents of other
            // types with the same entry number do not join.
            listJoin.Add(
                new Join(
                    new TableQuery(doc, false, "T1"),
                    new WhereCollection
                        {
                            new QueryParam(doc.Collumns[Document.FieldsName.DocEntry]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.DocEntry]) }, 
                            new QueryParam(doc.Collumns[Document.FieldsName.ObjType]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.DocType]) }
                        }));

            // Unlike the other overload, the entity join here matches on ID only, with no
            // CompanyDb condition.
            listJoin.Add(
                new Join(
                    new TableQuery(entidade, false, "T2"),
                    new WhereCollection { new QueryParam(entidade.Collumns[Entidade.FieldsName.ID]) { Value1Column = new QueryParam(docNfse.Collumns[Doc.FieldsName.EntityId]) } }));

            listJoin.Add(
                new Join(
                    tableDocTax,
                    new WhereCollection { 
                        new QueryParam(
                            docsTax.Collumns[DocumentTaxExtension.FieldsName.DocEntry]) { Value1Column = new QueryParam(
                            doc.Collumns[Document.FieldsName.DocEntry]) } }));

            // The tax extension join, added last, is the one set to inner join, so documents
            // lacking tax extension data are excluded.
            retorno.Joins.Last().RelationShip = eJoinRelationShip.InnerJoin;

            if (!string.IsNullOrEmpty(pCardCode))
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.CardCode], pCardCode));
            }

            // Nullable dates: the filter is added when either bound has a value, and both bounds
            // go into the same parameter.
            if (pDateStart.HasValue || pDateEnd.HasValue)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.DocDate], pDateStart, pDateEnd));
            }
            // Same serial rules as the other overload: a positive final serial gives a BETWEEN
            // range from pDocSerial.
            if (pDocSerialFinal > 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.Serial], eCondition.Between, pDocSerial, pDocSerialFinal));
            }
            // A positive owner code replaces the single-serial match, though a range from the
            // branch above still applies.
            if (codigoTitular > 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.OwnerCode], codigoTitular));
            }
            else if(pDocSerial != 0 && pDocSerialFinal <= 0)
            {
                retorno.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.Serial], pDocSerial));
            }
            if (pBathId != 0)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.BatchId], pBathId));
            }
            // DocStatusEnum.None leaves status unfiltered; other values are compared as integers.
            if (pStatus != DocStatusEnum.None)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.StatusId], pStatus.To<int>()));
            }
            if (numRps != 0)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.NumRPS], numRps));
            }
            if (pExigeNfImpressa)
            {
                retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.ExigeImpressao], true));
            }

            // Always added, so the IsText flag splits results into text or non-text records, never
            // both.
            retorno.Where.Add(new QueryParam(docNfse.Collumns[Doc.FieldsName.IsText], pIsText));

            return retorno;
        }    }
}
