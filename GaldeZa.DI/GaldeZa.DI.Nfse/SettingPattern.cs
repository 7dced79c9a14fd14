/*
 * Maps the SettingPattern table, whose rows pair a field name with a text pattern, each up to 200
 * characters, under an integer Id set up like the other setting tables. The properties read and
 * write the TableAdapterField values, and FieldsDescription holds the Portuguese label for each
 * column.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class SettingPattern : TableAdapter
    {
        private TableAdapterField
            m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField
            m_FieldName = new TableAdapterField(FieldsName.FieldName, FieldsDescription.FieldName, 200);

        private TableAdapterField
            m_TextPattern = new TableAdapterField(FieldsName.TextPattern, FieldsDescription.TextPattern, 200);

        public SettingPattern() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the base receives the table name before
        /// CopyBy copies the source row's values.
        /// </summary>
        public SettingPattern(SettingPattern pSettingPattern) : this()
        {
            CopyBy(pSettingPattern);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public string FieldName
        {
            get => m_FieldName.GetString();
            set => m_FieldName.Value = value;
        }

        public string TextPattern
        {
            get => m_TextPattern.GetString();
            set => m_TextPattern.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "SettingPattern";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string FieldName = "FieldName";
            public static readonly string TextPattern = "TextPattern";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string FieldName = "Nome do Campo";
            public static readonly string TextPattern = "Texto";
        }
    }
}
