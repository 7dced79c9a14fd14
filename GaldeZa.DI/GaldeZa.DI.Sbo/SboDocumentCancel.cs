/*
 * Cancels SAP Business One documents for a TaxOne entity, and supplies DI API extension helpers on
 * Company. Cancel loads the document and then picks one of two paths. A document created in SAP 9,
 * when the entity is not set to cancel by devolution, is cancelled with the DI API's own
 * cancellation document. Any other document gets a new document of the type ObjDev maps it to,
 * copied from the original line by line with base references, after a closed document is reopened
 * first. DocWasCanceled uses the same mapping to look for such a document. The helpers wrap
 * GetBusinessObject lookups and Recordset queries, releasing the COM object afterwards.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Version;
using Obberel.DI.B1.Vouchers;
using SAPbobsCOM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Nfse;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;
using BatchNumber = Obberel.DI.B1.BatchNumbers.BatchNumber;
using TableQuery = Obberel.DI.TableQuery;

namespace GaldeZa.DI.Sbo
{
    /// <summary>
    /// Classe que faz a comunicação com o envio com o sap
    /// </summary>
    public class SboDocumentCancelForNfse
    {
        private static readonly ILog Log = LogFactory.GetLog<SboDocumentCancelForNfse>();

        /// <summary>
        /// Maps a source document type to the type that cancels it. Return and ArCreditMemo map to
        /// themselves. A type missing from the map makes CancelDocument and DocWasCanceled throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, int> ObjDev = new Dictionary<int, int>
        {
            {(int) eDocumentObjectType.ArInvoice, (int) eDocumentObjectType.ArCreditMemo},
            {(int) eDocumentObjectType.Delivery, (int) eDocumentObjectType.Return},
            {(int) eDocumentObjectType.Return, (int) eDocumentObjectType.Return},
            {(int) eDocumentObjectType.ApInvoice, (int) eDocumentObjectType.ApCreditMemo},
            {(int) eDocumentObjectType.GoodsReceiptPO, (int) eDocumentObjectType.GoodsReturn},
            {(int) eDocumentObjectType.ArCreditMemo, (int) eDocumentObjectType.ArCreditMemo}
        };

        /// <summary>
        /// Returns the DI API's last new object key as an int, which is the key of the document
        /// added during this call.
        /// </summary>
        public int Cancel(Entidade entidade, int pDocEntry, eDocumentObjectType pDocType)
        {
            // The scope's Commit runs only after every step succeeds. An exception leaves the
            // using block, and Dispose then calls RollBack.
            using (var transaction = new ConnTrans())
            {
                Log.InfoFormat("Cancelando o documento [{0}] Número [{1}] na Empresa [{2}] ", DocumentObjectType.GetName(pDocType),
                    pDocEntry, entidade.CompanyDb);

                // The entity's company must be registered before the indexer on the next line can
                // return its connection.
                SboCompanyService.Instance.AddCompany(entidade);
                var sboComp = SboCompanyService.Instance[entidade.CompanyDb];
                // The entity settings supply the CancelDocByDevolution flag that chooses the
                // cancellation path below.
                var settingEntity = DBTaxOne.GetByKey<SettingEntityEnv>(entidade.ID, "Configurações por Entidade");
                var doc = B1Helper.GetDocument(pDocEntry, pDocType, entidade.CompanyDb);

                if (doc.GetByKey(pDocEntry) == false)
                    throw new Exception($"Não encontrado Documento [{DocumentObjectType.GetName(pDocType)}], Número [{pDocEntry}] na Empresa [{entidade.CompanyDb}]");

                // Native cancellation is used only when both conditions hold. Every other
                // document, including any created in SAP 9 whose entity has CancelDocByDevolution
                // set, takes the copy path in the else branch.
                if (SboVersion.WasCreatedInSap9(sboComp.CompanyDB, pDocType, doc.DocEntry) && !settingEntity.CancelDocByDevolution)
                {
                    var sboDoc = sboComp.GetBusinessObject((BoObjectTypes)pDocType.To<int>()) as Documents;

                    if (sboDoc.GetByKey(doc.DocEntry))
                    {
                        var cancelDoc = sboDoc.CreateCancellationDocument();

                        // A null cancellation document and a nonzero Add result both raise the DI
                        // API's last error code and description.
                        if (cancelDoc == null || cancelDoc.Add() != 0)
                            throw new Exception($"Erro na tentativa de cancelamento no SAP\n[{sboComp.GetLastErrorCode()}]" +
                                                $@"-[{sboComp.GetLastErrorDescription()}");
                    }
                }
                else
                {
                    // GetDocumentToCancel reads Lines, their batches and serials, and
                    // TaxExtension, so the document must be filled before it is copied.
                    doc.FillLines(true);
                    doc.FillExpenses();
                    doc.FillTaxExtension();
                    doc.FillInstallments();

                    // A closed document is reopened only if some line is not tax-only. When every
                    // line has TaxOnly = Yes, the document goes straight to the copy without a
                    // reopen.
                    if (doc.DocStatus == eDocStatus.Closed)
                    {
                        var existsLineNotIsOnlyTax = doc.Lines.Exists(c => c.TaxOnly != eYesNo.Yes);
                        if (existsLineNotIsOnlyTax)
                            ReopenDocument(sboComp, pDocType, doc.DocEntry);
                    }

                    CancelDocument(entidade, pDocType, doc, sboComp);

                    Log.InfoFormat("Documento foi cancelado");
                }

                transaction.Commit();

                return sboComp.GetNewObjectKey().To<int>();
            }
        }


        /// <summary>
        /// Loads a separate DI API object for the document, flags it for reopening and saves it
        /// with Update. A missing document or a nonzero Update result throws.
        /// </summary>
        private void ReopenDocument(Company company, eDocumentObjectType docType, int docEntry)
        {
            var docToReopen = company.GetBusinessObject((BoObjectTypes)docType.To<int>()) as Documents;

            if (!docToReopen.GetByKey(docEntry))
                throw new Exception($"Não foi encontrado documento SAP [{docEntry}] com tipo de objetido " +
                                    $"[{docType.To<int>()}] na empresa [{company.CompanyDB}]");

            docToReopen.ReopenManuallyClosedOrCanceledDocument = BoYesNoEnum.tYES;

            if (docToReopen.Update() != 0)
                throw new Exception("Erro na tentativa de reabrir o documento no SAP\n" +
                                    $"[{company.GetLastErrorCode()}]-[{company.GetLastErrorDescription()}");
        }

        /// <summary>
        /// Looks up the target type in ObjDev, for example ArInvoice becomes ArCreditMemo and
        /// Delivery becomes Return. It then adds the copy built by GetDocumentToCancel, and any
        /// nonzero Add result throws.
        /// </summary>
        private void CancelDocument(Entidade pCompany, eDocumentObjectType pDocType, Document doc, Company company)
        {
            var documentCanceled = GetDocumentToCancel(company, doc, (eDocumentObjectType)ObjDev[pDocType.To<int>()]);

            if (documentCanceled.Add() != 0)
                throw new Exception("Erro na tentativa de cancelamento no SAP\n" +
                                    $"[{company.GetLastErrorCode()}]-[{company.GetLastErrorDescription()}");
        }

        /// <summary>
        /// Builds an unsaved DI API document of the target type that copies the header, lines,
        /// batches, serials and expenses of pDoc. The caller adds it to the database.
        /// </summary>
        private Documents GetDocumentToCancel(Company sboCompany, Document pDoc, eDocumentObjectType pDocTo)
        {
            var result = sboCompany.GetBusinessObject((BoObjectTypes)pDocTo.To<int>()) as Documents;

            if (pDoc.ObjType == eDocumentObjectType.Draft)
                result.DocObjectCode = (BoObjectTypes)pDocTo.To<int>();

            result.CardCode = pDoc.CardCode;
            result.CardName = pDoc.CardName;
            result.PaymentMethod = pDoc.PeyMethod;
            result.PaymentGroupCode = pDoc.GroupNum;
            result.NumAtCard = pDoc.NumAtCard;
            result.DocDate = pDoc.DocDate;
            result.DocDueDate = pDoc.DocDueDate;
            result.TaxDate = pDoc.TaxDate;
            result.SalesPersonCode = pDoc.SlpCode;
            result.TaxExtension.NFRef = pDoc.TaxExtension.NfRef;

            // A BPLId of zero leaves the branch field unset.
            if (pDoc.BPLId != 0)
                result.BPL_IDAssignedToInvoice = pDoc.BPLId;

            // Sempre tem uma linha na estrutura, mas não pode ser adicionado
            var firstLine = true;
            foreach (var line in pDoc.Lines)
            {
                // The first item fills the line the object already holds, and each later item
                // calls Add to append a line and move the cursor to it. Three source lines
                // therefore give two Add calls. The batch, serial and expense loops follow the
                // same pattern.
                if (firstLine) firstLine = false;
                else result.Lines.Add();

                // The base fields tie each new line to its source line, so the new document is
                // recorded as based on the original.
                result.Lines.BaseEntry = line.DocEntry;
                result.Lines.BaseLine = line.LineNum;
                result.Lines.BaseType = DocumentObjectType.ToInt32(line.ObjType);
                result.Lines.ItemCode = line.ItemCode;
                result.Lines.ItemDescription = line.Dscription;
                result.Lines.Quantity = line.Quantity.To<double>();
                result.Lines.AccountCode = line.AcctCode;
                // Invariant culture keeps the Usage value free of locale-specific digits.
                result.Lines.Usage = line.Usage.ToString(CultureInfo.InvariantCulture);
                result.Lines.TaxCode = line.TaxCode;
                result.Lines.WarehouseCode = line.WhsCode;

                // Serie e lottes
                var first = true;

                // For a Quotation the batch list is replaced with an empty one, so no batches are
                // copied.
                if (pDoc.ObjType == eDocumentObjectType.Quotation)
                    line.BatchNumbes = new List<BatchNumber>();

                foreach (var batch in line.BatchNumbes)
                {
                    if (first) first = false;
                    else result.Lines.BatchNumbers.Add();

                    // A missing expiry date, stored as DateTime.MinValue, is replaced with the
                    // database server's current date.
                    result.Lines.BatchNumbers.ExpiryDate = batch.ExpDate == DateTime.MinValue
                        ? DataBaseAdapter.GetServerDate()
                        : batch.ExpDate;
                    result.Lines.BatchNumbers.Quantity = batch.Quantity.To<double>();
                    result.Lines.BatchNumbers.BatchNumber = batch.BatchNum;
                }

                first = true;

                // Serial numbers are copied by SystemSerialNumber only.
                foreach (var lineSerieNumber in line.SerialNumbers)
                {
                    if (first) first = false;
                    else result.Lines.SerialNumbers.Add();

                    result.Lines.SerialNumbers.SystemSerialNumber = lineSerieNumber.SystemSerialNumber;
                }

                // Despesas da linha
                first = true;

                // Each line's expenses come from a separate database query for that DocEntry and
                // LineNum.
                foreach (var lineDesp in GetLineExpenses(line))
                {
                    if (first) first = false;
                    else result.Lines.Expenses.Add();

                    result.Lines.Expenses.ExpenseCode = lineDesp.ExpnsCode;
                    result.Lines.Expenses.LineTotal = (double)lineDesp.LineTotal;
                }
            }

            // Despesas do cabeçalho
            var firstLoop = true;
            foreach (var exp in GetDocExpenses(pDoc))
            {

                if (firstLoop) firstLoop = false;
                else result.Expenses.Add();

                result.Expenses.TaxCode = exp.TaxCode;
                result.Expenses.LineTotal = (double)exp.LineTotal;
                result.Expenses.ExpenseCode = exp.ExpnsCode;
            }
            result.Comments = pDoc.Comments;

            result.TaxExtension.Incoterms = pDoc.TaxExtension.Incoterms;
            result.TaxExtension.Vehicle = pDoc.TaxExtension.Vehicle;
            result.TaxExtension.VehicleState = pDoc.TaxExtension.VidState;
            result.TaxExtension.Carrier = pDoc.TaxExtension.Carrier;
            result.TaxExtension.PackDescription = pDoc.TaxExtension.PackDesc;
            // Sequence code 1 is also the SeqCode that DocWasCanceled filters on, so the two
            // values must stay equal.
            result.SequenceCode = 1;

            return result;
        }

        /// <summary>
        /// Reads the header expenses from the table whose name is the type's suffix plus "3", in
        /// the document's own database. The SQL uses quoted identifiers for HANA and brackets for
        /// SQL Server. As an iterator, the method runs the query only when enumerated.
        /// </summary>
        private IEnumerable<DocumentAdditionalExpenses> GetDocExpenses(Document pDoc)
        {
            var query =
                Connection.Instance.IsHana
                    ? $@"Select ""ExpnsCode"",""TaxCode"",""LineTotal"",""DistrbMthd"" From ""{pDoc.DBName}"".""{DocumentObjectType.GetTableNameSufix(pDoc.ObjType)}3"" Where ""DocEntry"" = '{pDoc.DocEntry}'"
                    : $"Select ExpnsCode,TaxCode,LineTotal,DistrbMthd From [{pDoc.DBName}]..[{DocumentObjectType.GetTableNameSufix(pDoc.ObjType)}3] Where DocEntry = {pDoc.DocEntry}";

            var data = Connection.Instance.SqlServerQuery(query);

            foreach (DataRow row in data.Rows)
            {
                // Field<int> and Field<decimal> throw on a DBNull ExpnsCode or LineTotal.
                yield return new DocumentAdditionalExpenses(pDoc.DBName, pDoc.ObjType)
                {
                    DocEntry = pDoc.DocEntry,
                    ExpnsCode = row.Field<int>("ExpnsCode"),
                    TaxCode = row.Field<string>("TaxCode"),
                    LineTotal = row.Field<decimal>("LineTotal")
                };
            }
        }

        /// <summary>
        /// Returns the expense rows of one line, filtered by both DocEntry and LineNum.
        /// </summary>
        private IEnumerable<LineFreightRow> GetLineExpenses(Line line)
        {
            var model = new LineFreightRow(line.DBName, line.ObjType);
            var query = new TableQuery(model);
            query.Where.Add(new QueryParam(model.Collumns[LineFreightRow.FieldsName.DocEntry], line.DocEntry));
            query.Where.Add(new QueryParam(model.Collumns[LineFreightRow.FieldsName.LineNum], line.LineNum));

            return model.FillCollection<LineFreightRow>(query);
        }

        /// <summary>
        /// Returns true when some cancelling document with SeqCode 1 has a line whose BaseType is
        /// this type and whose BaseEntry is this docEntry. Max(BaseEntry), with 0 as the fallback,
        /// makes any match return a value above 0. For example, docEntry 42 with a matching line
        /// gives 42 and true, and no match gives 0 and false.
        /// </summary>
        public bool DocWasCanceled(int docEntry, eDocumentObjectType documentObjectType, string companyDb)
        {
            var query = @"
            Select
	            IsNull(Max(BaseEntry),0)
             From	[{0}]..O{1} DV 
                Join [{0}]..{1}1 DV1 ON DV1.ObjType=DV.ObjType and DV1.DocEntry=DV.DocEntry
            Where DV.SeqCode=1
              and DV1.BaseType ={2}
              and DV1.BaseEntry={3}
            ";
            var docType = documentObjectType.To<int>();
            var devolution = (eDocumentObjectType) ObjDev[docType];
            // Doubling "]" keeps the database name inside its brackets. A null companyDb is
            // formatted as an empty string.
            query = string.Format(query, companyDb?.Replace("]", "]]"), DocumentObjectType.GetTableNameSufix(devolution), docType, docEntry);

            return Connection.Instance.SqlExecuteScalar<int>(query) > 0;
        }

        /// <summary>
        /// Returns true for any type that appears as a target in ObjDev, namely ArCreditMemo,
        /// Return, ApCreditMemo and GoodsReturn.
        /// </summary>
        public bool IsTypeOfDevolution(eDocumentObjectType docTypeEnum)
            => ObjDev.Values.Any(c => c == docTypeEnum.To<int>());
    }

    public static class CompanyExtentions
    {
        /// <summary>
        /// Loads the Entidade by id, registers its company and returns the connection keyed by its
        /// CompanyDb.
        /// </summary>
        public static Company Connect(this int companyId)
        {
            var company = DBTaxOne.GetByKey<Entidade>(companyId, "Entidade");

            SboCompanyService.Instance.AddCompany(company);

            return SboCompanyService.Instance[company.CompanyDb];
        }

        /// <summary>
        /// If the cast gives null, null is returned without an error. Otherwise a missing cardCode
        /// throws.
        /// </summary>
        public static SAPbobsCOM.BusinessPartners GetSboPartner(this Company company, string cardCode)
        {
            var result = company.GetBusinessObject(BoObjectTypes.oBusinessPartners) as BusinessPartners;

            if (result != null && !result.GetByKey(cardCode))
                throw new Exception($"Não encontrado parceiro [{cardCode}] na base de dados [{company.CompanyDB}]");

            return result;
        }

        public static SAPbobsCOM.Items GetSboItem(this Company company, string itemCode)
        {
            var result = company.GetBusinessObject(BoObjectTypes.oItems) as Items;

            if (result != null && !result.GetByKey(itemCode))
                throw new Exception($"Não encontrado item [{itemCode}] na base de dados [{company.CompanyDB}]");

            return result;
        }

        /// <summary>
        /// Returns an empty Items object that is not positioned on any record.
        /// </summary>
        public static SAPbobsCOM.Items GetSboItem(this Company company)
        {
            var result = company.GetBusinessObject(BoObjectTypes.oItems) as Items;

            return result;
        }

        /// <summary>
        /// This method always throws and never returns.
        /// </summary>
        public static void ThrowLastError(this Company company, string message)
        {
            throw new Exception($"{message}:\n Código do Erro [{company.GetLastErrorCode()}] - [{company.GetLastErrorDescription()}]");
        }

        public static AlternateCatNum CreateSboAlternateCatNum(this Company company)
        {
            return company.GetBusinessObject(BoObjectTypes.oAlternateCatNum) as AlternateCatNum;
        }

        /// <summary>
        /// A negative objTypeId marks a reserve invoice. For example, -13 requests type 13 with
        /// ReserveInvoice set to tYES. When isDraft is true, the object is a Drafts object whose
        /// DocObjectCode is set to the requested type. Otherwise DocObjectCode keeps its own value.
        /// </summary>
        public static Documents GetSboDoc(this Company sboCompany, int objTypeId, bool isDraft)
        {
            var isReserveInvoice = objTypeId < 0;
            var requestedDocType = (BoObjectTypes)Math.Abs(objTypeId);
            var docToUse = isDraft ? BoObjectTypes.oDrafts : requestedDocType;

            var result = sboCompany.GetBusinessObject(docToUse) as Documents;

            if (result != null)
            {
                result.ReserveInvoice = isReserveInvoice ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                result.DocObjectCode = isDraft ? requestedDocType : result.DocObjectCode;
            }

            return result;
        }

        public static Documents GetSboDoc(this Company sboCompany, int objTypeId, bool isDraft, int docEntry)
        {
            var result = GetSboDoc(sboCompany, objTypeId, isDraft);

            // A docEntry that is not found throws instead of returning an empty object.
            if (!result.GetByKey(docEntry))
                throw new Exception($"Não encontrado o documento [{docEntry}] na base de dados [{sboCompany.CompanyDB}]");

            return result;
        }

        /// <summary>
        /// The recordset's results are discarded. The finally block releases the COM object even
        /// when DoQuery throws.
        /// </summary>
        public static void DoQuery(this Company pSboCompany, string pQuery)
        {
            var odRecordSet = pSboCompany.GetBusinessObject(BoObjectTypes.BoRecordset) as Recordset;

            try
            {
                odRecordSet?.DoQuery(pQuery);
            }
            finally
            {
                if (odRecordSet != null)
                    Marshal.ReleaseComObject(odRecordSet);
            }
        }

        public static TT SqlExecuteScalar<TT>(this Company sboCompany, string query)
        {
            var odRecordSet = sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset) as Recordset;

            try
            {
                odRecordSet?.DoQuery(query);

                // Converts the first field of the first row to TT. No rows, or a recordset that
                // could not be created, gives default(TT).
                return odRecordSet == null || odRecordSet.EoF
                    ? default(TT)
                    : odRecordSet.Fields.Item(0).Value.To<TT>();
            }
            finally
            {
                if (odRecordSet != null)
                    Marshal.ReleaseComObject(odRecordSet);
            }
        }

        public static void SqlExecute(this Company sboCompany, IDbCommand query)
        {
            var odRecordSet = sboCompany.GetBusinessObject(BoObjectTypes.BoRecordset) as Recordset;

            try
            {
                var names = new StringBuilder();
                var values = new StringBuilder();

                foreach (SqlParameter parameter in query.Parameters)
                {
                    if (names.Length > 0)
                    {
                        names.Append(",");
                        values.Append(",");
                    }

                    names.AppendFormat(parameter.SqlDbType == SqlDbType.Decimal ? "@{0} {1} (19,6)" : "@{0} {1}",
                        parameter.ParameterName, parameter.SqlDbType);
                    values.Append(ToSqlLiteral(parameter.Value));
                }

                // Single quotes in the command text are doubled so that it stays inside the N''
                // literal.
                var sql = $"EXEC sp_executesql N'{query.CommandText?.Replace("'", "''")}', N'{names}' , {values}";
                odRecordSet?.DoQuery(sql);
            }
            finally
            {
                if (odRecordSet != null)
                    Marshal.ReleaseComObject(odRecordSet);
            }
        }

        /// <summary>
        /// Turns a value into SQL literal text. Null, DBNull and null INullable values become NULL.
        /// A DateTime becomes an ISO literal with milliseconds, and a bool becomes 1 or 0. Other
        /// non-string formattable values use invariant culture, so 1.5m gives 1.5 and not 1,5.
        /// Everything else becomes N'...' with its quotes doubled, so it's becomes N'it''s'.
        /// </summary>
        private static string ToSqlLiteral(object value)
        {
            if (value == null || value == DBNull.Value || (value is INullable nullable && nullable.IsNull))
                return "NULL";

            if (value is DateTime date)
                return $"'{date:yyyy-MM-ddTHH:mm:ss.fff}'";

            if (value is bool flag)
                return flag ? "1" : "0";

            if (!(value is string) && value is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture);

            return $"N'{value.ToString().Replace("'", "''")}'";
        }

        /// <summary>
        /// Marshal.ReleaseComObject throws ArgumentException when given an object that is not a COM
        /// object.
        /// </summary>
        public static void ReleaseCom(this object comObject)
        {
            //se não estiver preenchido não tenta liberação
            if (comObject != null)
            {
                //libera a referência
                Marshal.ReleaseComObject(comObject);
            }
        }
    }
}
