/*
 * Maps one row of the LcdprContasRazao table, pairing a ledger account code and its name with a
 * bank-account id, an entity id and a company name. Each public property reads and writes a
 * private TableAdapterField, so the values live in those field objects and not in plain backing
 * variables. The nested structs hold the table name, the column names and the labels that the
 * fields are built from.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprContasRazao : TableAdapter
    {
        /// <summary>
        /// Binds the adapter to the table named in Definition.TableName and attaches no event
        /// handlers.
        /// </summary>
        public LcdprContasRazao() : base(Definition.TableName, false) { }

        /// <summary>
        /// ID is the only field built with the longer constructor, which takes a type, two numbers
        /// and two flags. The other fields pass only a DbType or a single number after the
        /// description.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_LcdprContaBancariaId = new TableAdapterField(FieldsName.LcdprContaBancariaId, FieldsDescription.LcdprContaBancariaId, DbType.Int32);
        TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 15);
        TableAdapterField m_NomeContaContabil = new TableAdapterField(FieldsName.NomeContaContabil, FieldsDescription.NomeContaContabil, 100);
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 100);
        /// <summary>
        /// Getters convert through GetInt32 or GetString on the field, and setters put the value
        /// into the field's Value, so the field object is the only storage.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int LcdprContaBancariaId { get { return m_LcdprContaBancariaId.GetInt32(); } set { m_LcdprContaBancariaId.Value = value; } }
        public string ContaContabil { get { return m_ContaContabil.GetString(); } set { m_ContaContabil.Value = value; } }
        public string NomeContaContabil { get { return m_NomeContaContabil.GetString(); } set { m_NomeContaContabil.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string RazaoSocial { get { return m_RazaoSocial.GetString(); } set { m_RazaoSocial.Value = value; } }
        public struct Definition
        {
            public static readonly string TableName = "LcdprContasRazao";
        }

        /// <summary>
        /// Each field object is constructed from these names, so changing a value here changes the
        /// name that the matching property's field carries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprContaBancariaId = "LcdprContaBancariaId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string NomeContaContabil = "NomeContaContabil";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RazaoSocial = "RazaoSocial";
        }

        /// <summary>
        /// These labels are passed alongside each name. Some are Portuguese captions and others
        /// just repeat the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprContaBancariaId = "LcdprContaBancariaId";
            public static readonly string ContaContabil = "Conta do Razão";
            public static readonly string NomeContaContabil = "NomeContaContabil";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
        }
    }
}
