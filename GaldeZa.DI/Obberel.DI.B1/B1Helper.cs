/*
 * Generic read helpers over the TableAdapter classes. GetAll builds a query from column-name
 * filters and fills a list. GetByKey sets the first key field and loads one row. The typed Get
 * methods are thin wrappers over these two. Every method creates its adapters with DBName set to
 * the companyDb it receives. Single-row lookups that find nothing return a fresh empty adapter
 * instead of null, except the GetByKey overload with a description, which throws. GetBatchNumbers
 * runs a second query per lot on top of GetAll to copy batch dates onto the transaction rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Administrations;
using Obberel.DI.B1.BatchNumbers;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Countries;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.Users;

namespace Obberel.DI.B1.Helpers
{
    /// <summary>Leitura das tabelas do SAP Business One no banco da empresa (companyDb).</summary>
    public static class B1Helper
    {
        /// <summary>
        /// An extension on the company database name. Each filter key indexes table.Collumns, so
        /// callers pass FieldsName strings, and each pair becomes one QueryParam in query.Where.
        /// With no filters nothing is added to Where, which is how GetAdministration reads OADM.
        /// The same table instance both defines the query and fills the result list.
        /// </summary>
        public static List<T> GetAll<T>(this string companyDb, params KeyValuePair<string, object>[] filters) where T : TableAdapter, new()
        {
            var table = new T { DBName = companyDb };
            var query = new TableQuery(table, false);
            foreach (var filter in filters)
                query.Where.Add(new QueryParam(table.Collumns[filter.Key], filter.Value));
            return table.FillCollection<T>(query);
        }

        /// <summary>O registro da chave; um registro vazio quando não há.</summary>
        public static T GetByKey<T>(string companyDb, object key) where T : TableAdapter, new()
        {
            var table = new T { DBName = companyDb };
            // Only the first key field receives the key, so this fits single-key tables. On
            // composite keys such as JDT1 or ORTT, the other key fields are not assigned here.
            table.KeyFields.First().Value = key;
            // On a miss it returns a new instance rather than the one whose key was just set, so
            // no leftover key value reaches the caller. Callers check for an empty object, not
            // null.
            return table.GetByKey() ? table : new T { DBName = companyDb };
        }

        /// <summary>O registro da chave; erro com a descrição do objeto quando não há.</summary>
        public static T GetByKey<T>(string companyDb, object key, string objectDescription) where T : TableAdapter, new()
        {
            var table = new T { DBName = companyDb };
            table.KeyFields.First().Value = key;
            // Example: objectDescription "item" with key "A1" throws with the message "Não
            // encontrado item com o código A1".
            if (!table.GetByKey())
                throw new Exception($"Não encontrado {objectDescription} com o código {key}");
            return table;
        }

        public static User GetUser(string userCode, string companyDb)
        {
            return GetByKey<User>(companyDb, userCode);
        }

        /// <summary>O documento do tipo dado pelo DocEntry; vazio quando não há.</summary>
        public static Document GetDocument(int docEntry, eDocumentObjectType type, string companyDb)
        {
            // DocEntry is set in the initializer before GetByKey. On a miss the result is a new
            // Document of the same type with no DocEntry set.
            var document = new Document(companyDb, type) { DocEntry = docEntry };
            return document.GetByKey() ? document : new Document(companyDb, type);
        }

        public static Item GetItem(string itemCode, string companyDb)
        {
            return GetByKey<Item>(companyDb, itemCode);
        }

        /// <summary>O município (OCNT) pelo AbsId que a entidade ou o parceiro guardam.</summary>
        public static County GetCounty(this int absId, string companyDb)
        {
            return GetByKey<County>(companyDb, absId);
        }

        public static BusinessPartner GetBusinessPartner(this string cardCode, string companyDb)
        {
            return GetByKey<BusinessPartner>(companyDb, cardCode);
        }

        /// <summary>As identificações fiscais do próprio parceiro: a linha da CRD7 sem endereço.</summary>
        public static BusinessPartnerFiscalID GetBusinessPartnerFiscalId(this string cardCode, string companyDb)
        {
            // Reads every CRD7 row of the partner and keeps the first one whose Address is null or
            // empty. If there is none, it returns an empty adapter with DBName set.
            return GetAll<BusinessPartnerFiscalID>(companyDb, new KeyValuePair<string, object>(BusinessPartnerFiscalID.FieldsName.CardCode, cardCode))
                       .FirstOrDefault(c => string.IsNullOrEmpty(c.Address))
                   ?? new BusinessPartnerFiscalID { DBName = companyDb };
        }

        public static BusinessPartnerAddress GetBusinessPartnerAddress(this string cardCode, string address, eAdresType adresType, string companyDb)
        {
            // The enum is cast to char and turned into a one-letter string to match the stored
            // column. For example, eAdresType.ShipTo gives "S". FirstOrDefault falls back to an
            // empty adapter.
            return GetAll<BusinessPartnerAddress>(companyDb,
                       new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.CardCode, cardCode),
                       new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.Address, address),
                       new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.AdresType, ((char)adresType).ToString()))
                       .FirstOrDefault()
                   ?? new BusinessPartnerAddress { DBName = companyDb };
        }

        /// <summary>
        /// Unlike the single-address overload, this is not an extension method. It returns the list
        /// of addresses of the given type as GetAll fills it.
        /// </summary>
        public static List<BusinessPartnerAddress> GetBusinessPartnerAddress(string cardCode, eAdresType adresType, string companyDb)
        {
            return GetAll<BusinessPartnerAddress>(companyDb,
                new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.CardCode, cardCode),
                new KeyValuePair<string, object>(BusinessPartnerAddress.FieldsName.AdresType, ((char)adresType).ToString()));
        }

        public static County GetCounty(object absId, string companyDb)
        {
            return GetByKey<County>(companyDb, absId);
        }

        public static Country GetCountry(this string code, string companyDb)
        {
            return GetByKey<Country>(companyDb, code);
        }

        public static Administration GetAdministration(string companyDb)
        {
            // OADM is read without filters, and only its first row is used.
            return GetAll<Administration>(companyDb).FirstOrDefault() ?? new Administration { DBName = companyDb };
        }

        /// <summary>Os lotes que a linha do documento movimentou no item e depósito; com withDates, as datas de cada lote.</summary>
        public static List<BatchNumberTrans> GetBatchNumbers(string companyDb, string itemCode, string whsCode, int docEntry, int lineNum, eDocumentObjectType docType, bool withDates)
        {
            // Lots are matched on item, warehouse, document type as its int value, document entry
            // and line number.
            var lots = companyDb.GetAll<BatchNumberTrans>(
                new KeyValuePair<string, object>(BatchNumberTrans.FieldsName.ItemCode, itemCode),
                new KeyValuePair<string, object>(BatchNumberTrans.FieldsName.WhsCode, whsCode),
                new KeyValuePair<string, object>(BatchNumberTrans.FieldsName.BaseType, (int)docType),
                new KeyValuePair<string, object>(BatchNumberTrans.FieldsName.BaseEntry, docEntry),
                new KeyValuePair<string, object>(BatchNumberTrans.FieldsName.BaseLinNum, lineNum));
            // Without dates the rows go back as read, and their MnfDate and ExpDate stay at
            // default(DateTime).
            if (!withDates) return lots;

            foreach (var lot in lots)
            {
                // Runs one extra query per lot, filtered on the item, batch and warehouse taken
                // from the transaction row.
                var batch = companyDb.GetAll<BatchNumber>(
                    new KeyValuePair<string, object>(BatchNumber.FieldsName.ItemCode, lot.ItemCode),
                    new KeyValuePair<string, object>(BatchNumber.FieldsName.BatchNum, lot.BatchNum),
                    new KeyValuePair<string, object>(BatchNumber.FieldsName.WhsCode, lot.WhsCode)).FirstOrDefault();
                // A lot with no matching OIBT row is skipped and keeps default dates instead of
                // causing a failure.
                if (batch == null) continue;
                // OIBT's production date fills MnfDate, since the two classes use different names
                // for it.
                lot.MnfDate = batch.PrdDate;
                lot.ExpDate = batch.ExpDate;
            }
            return lots;
        }
    }
}
