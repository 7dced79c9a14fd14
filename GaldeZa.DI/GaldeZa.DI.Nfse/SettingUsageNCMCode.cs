/*
 * Maps the SettingUsageNCMCode table, which links a company and a usage id to an NCM code and
 * stores the usage name alongside. The constructor hooks one validation handler to both add and
 * update. Every save through this adapter, including one made from a copy, therefore checks the
 * required fields first.
 */
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class SettingUsageNCMCode : TableAdapter
    {
        private TableAdapterField
            m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField m_CompanyId =
            new TableAdapterField(FieldsName.CompanyId, FieldsDescription.CompanyId, DbType.Int32);

        private TableAdapterField m_UsageId =
            new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32);

        private TableAdapterField
            m_UsageName = new TableAdapterField(FieldsName.UsageName, FieldsDescription.UsageName, 200);

        /// <summary>
        /// NCM codes are stored with a 20-character length, and the usage name with 200.
        /// </summary>
        private TableAdapterField
            m_NcmCode = new TableAdapterField(FieldsName.NcmCode, FieldsDescription.NcmCode, 20);

        public SettingUsageNCMCode() : base(Definition.TableName, false)
        {
            // The same handler serves both events, so inserts and updates follow the same rules.
            OnBeforeAdd += SettingUsageNCMCode_OnBeforeSave;
            OnBeforeUpdate += SettingUsageNCMCode_OnBeforeSave;
        }

        private void SettingUsageNCMCode_OnBeforeSave(object Sender, TableAdapterEventArgs e)
        {
            // The checks run in order and stop at the first failure. For example, a row with
            // UsageId 0 and an empty NcmCode reports only the usage message. Zero counts as empty
            // for the integer fields, and UsageName is not checked.
            if (UsageId == 0) throw new System.Exception("O código da utilização não pode ser vazio.");
            if (string.IsNullOrEmpty(NcmCode)) throw new System.Exception("O código do NCM não pode ser vazio.");
            if (CompanyId == 0) throw new System.Exception("O código da empresa não pode ser vazio.");
        }

        public SettingUsageNCMCode(SettingUsageNCMCode pSettingUsageNcmCode) : this()
        {
            // Chaining to this() is what subscribes the validation handler for the copy.
            CopyBy(pSettingUsageNcmCode);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int CompanyId
        {
            get => m_CompanyId.GetInt32();
            set => m_CompanyId.Value = value;
        }

        public int UsageId
        {
            get => m_UsageId.GetInt32();
            set => m_UsageId.Value = value;
        }

        public string UsageName
        {
            get => m_UsageName.GetString();
            set => m_UsageName.Value = value;
        }

        public string NcmCode
        {
            get => m_NcmCode.GetString();
            set => m_NcmCode.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "SettingUsageNCMCode";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CompanyId = "CompanyId";
            public static readonly string UsageId = "UsageId";
            public static readonly string UsageName = "UsageName";
            public static readonly string NcmCode = "NcmCode";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string CompanyId = "Empresa";
            public static readonly string UsageId = "Utilização";
            public static readonly string UsageName = "Nome da Utilização";
            public static readonly string NcmCode = "Código do NCMCode";
        }
    }
}
