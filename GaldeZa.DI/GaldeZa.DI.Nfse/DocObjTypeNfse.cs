/*
 * Lookup table of document object types, where each row holds an Id from eDocumentObjectType, a
 * description and a table suffix. The static docObjecs map is the one list behind both uses. When
 * OnBeforeLoadValues fires, the handler builds one row per map key and takes the name and suffix
 * from DocumentObjectType. GetAddressType answers from the same map, so adding a type to the map
 * adds both a row and an address type.
 */
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Documents;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse
{
    public class DocObjTypeNfse : TableAdapter
    {
        /// <summary>
        /// The three types without the Purchase prefix map to SHIP_TO, and the two Purchase types
        /// map to BILL_TO. A type absent from this map gets no row and no address type.
        /// </summary>
        private static readonly Dictionary<eDocumentObjectType, eAdresType> docObjecs = new Dictionary<eDocumentObjectType, eAdresType>
        {
            { eDocumentObjectType.Invoice,             eAdresType.SHIP_TO},
            { eDocumentObjectType.CreditNotes,         eAdresType.SHIP_TO},
            { eDocumentObjectType.DeliveryNotes,       eAdresType.SHIP_TO},
            { eDocumentObjectType.PurchaseCreditNotes,   eAdresType.BILL_TO},
            { eDocumentObjectType.PurchaseDeliveryNotes, eAdresType.BILL_TO}
        };

        public struct Definition
        {
            public static readonly string TableName = "DocObjTypeNfse";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Description = "Description";
            public static readonly string TblSuffix = "TblSuffix";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string Description = "Descrição";
            public static readonly string TblSuffix = "Tabela";
        }

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true);
        private TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 200);
        private TableAdapterField m_TblSuffix = new TableAdapterField(FieldsName.TblSuffix, FieldsDescription.TblSuffix, 3);

        public DocObjTypeNfse(DocObjTypeNfse pDocType) : this()
        {
            CopyBy(pDocType);
        }

        public DocObjTypeNfse() : base(Definition.TableName, false)
        {
            base.InicialValue = true;
            OnBeforeLoadValues += DocType_OnBeforeLoadValues;
        }

        private void DocType_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Select is lazy, but AddRange enumerates it at once, so every row exists when the
            // handler returns. Each time the event fires, InicialValues is replaced with fresh
            // objects.
            IEnumerable<DocObjTypeNfse> docObjectTypes = new List<eDocumentObjectType>(docObjecs.Keys)
                .Select(c => new DocObjTypeNfse
                { IdEnum = c, Description = DocumentObjectType.GetName(c), TblSuffix = DocumentObjectType.GetTableNameSufix(c) });
            InicialValues = new List<TableAdapter>();
            InicialValues.AddRange(docObjectTypes);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Reads and writes the same stored Id, so IdEnum and Id always agree; setting CreditNotes
        /// here is the same as setting Id to that enum member's integer value.
        /// </summary>
        public eDocumentObjectType IdEnum
        {
            get { return (eDocumentObjectType)Id; }
            set { Id = value.To<int>(); }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }

        public string TblSuffix
        {
            get { return m_TblSuffix.GetString(); }
            set { m_TblSuffix.Value = value; }
        }

        static public eAdresType GetAddressType(eDocumentObjectType documentObjectType)
        {
            if (!docObjecs.ContainsKey(documentObjectType))
            {
                // A type not in the map falls back to the enum's zero value instead of throwing,
                // so callers get (eAdresType)0 for anything outside the five keys.
                return (eAdresType)0;
            }
            return docObjecs[documentObjectType];
        }
    }
}
