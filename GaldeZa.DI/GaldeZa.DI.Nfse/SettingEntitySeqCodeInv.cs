/*
 * Maps the SettingEntitySeqCodeInv table. Each row ties an entity (EntityId) to a document
 * sequence code (SeqCode) and a series of up to 20 characters. SettingService reads these rows by
 * EntityId and SeqCode to choose which entity's environment applies.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class SettingEntitySeqCodeInv : TableAdapter
    {
        /// <summary>
        /// Id is the only field given the extra length, default and two flag arguments. Its label
        /// is Código.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
            DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId,
            FieldsDescription.EntityId,
            DbType.Int32);

        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode,
            FieldsDescription.SeqCode,
            DbType.Int32);

        private readonly TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie,
            20);

        public SettingEntitySeqCodeInv() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name reaches the base before CopyBy
        /// copies the source's values.
        /// </summary>
        public SettingEntitySeqCodeInv(SettingEntitySeqCodeInv pSettingCompanySeqCode) : this()
        {
            CopyBy(pSettingCompanySeqCode);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntityId
        {
            get => m_EntityId.GetInt32();
            set => m_EntityId.Value = value;
        }

        public int SeqCode
        {
            get => m_SeqCode.GetInt32();
            set => m_SeqCode.Value = value;
        }

        public string Serie
        {
            get => m_Serie.GetString();
            set => m_Serie.Value = value;
        }

        public struct Definition
        {
            /// <summary>
            /// These are static readonly strings rather than constants. The FieldsName values are
            /// the column keys that SettingService passes to DBTaxOne.GetAll filters.
            /// </summary>
            public static readonly string TableName = "SettingEntitySeqCodeInv";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntityId = "EntityId";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Serie = "Serie";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntityId = "EntityId";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Serie = "Série";
        }
    }
}
