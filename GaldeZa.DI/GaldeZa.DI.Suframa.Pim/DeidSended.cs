/*
 * Maps the DeidSended table, which records documents linked to a processing batch: the batch id,
 * entity, document entry, object type and an electronic invoice key. Each property reads from or
 * writes to a readonly TableAdapterField declared with the matching name and description strings.
 * The class adds no validation or event handlers of its own, so rows are stored as given.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Suframa.Pim
{
    public class DeidSended : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DeidSended";
        }

        public struct FieldsName
        {
            public static readonly string ProcBatchId = "ProcBatchId";
            public static readonly string EntityId = "EntityId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string KeyNfe = "KeyNfe";
        }

        public struct FieldsDescription
        {
            public static readonly string ProcBatchId = "ProcBatchId";
            public static readonly string EntityId = "EntityId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string KeyNfe = "KeyNfe";
        }

        /// <summary>
        /// The only field built with the longer constructor form: 64-bit, with 22, null, true,
        /// false as extra arguments; its property uses GetInt64 to match.
        /// </summary>
        private readonly TableAdapterField m_ProcBatchId
            = new TableAdapterField(FieldsName.ProcBatchId, FieldsDescription.ProcBatchId, DbType.Int64, 22, null, true, false);

        private readonly TableAdapterField m_EntityId
            = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);

        private readonly TableAdapterField m_DocEntry
            = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        private readonly TableAdapterField m_ObjType
            = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// A string column constructed with 80 in place of a DbType, following the same pattern as
        /// the other string fields.
        /// </summary>
        private readonly TableAdapterField m_KeyNfe
            = new TableAdapterField(FieldsName.KeyNfe, FieldsDescription.KeyNfe, 80);

        /// <summary>
        /// Unlike the profile class, no OnBefore handlers are attached, so nothing checks EntityId
        /// or KeyNfe before a save.
        /// </summary>
        public DeidSended() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to this() so base setup happens before CopyBy copies the source row's values.
        /// </summary>
        public DeidSended(DeidSended pDeidSended) : this()
        {
            CopyBy(pDeidSended);
        }

        /// <summary>
        /// The getters return the current field value, so a property reads back whatever was last
        /// set or loaded into its field.
        /// </summary>
        public long ProcBatchId { get => m_ProcBatchId.GetInt64(); set => m_ProcBatchId.Value = value; }
        public int EntityId { get => m_EntityId.GetInt32(); set => m_EntityId.Value = value; }
        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }
        public int ObjType { get => m_ObjType.GetInt32(); set => m_ObjType.Value = value; }
        public string KeyNfe { get => m_KeyNfe.GetString(); set => m_KeyNfe.Value = value; }
    }
}
