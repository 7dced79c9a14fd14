/*
 * Maps one row of the ContasContabeisDiefPa table, linking an accounting account (its code, name
 * and balance) to an entity and a DIEF PA setting. Each public property wraps a private
 * TableAdapterField. Setters store into Value, and getters read back through the typed GetInt32,
 * GetString or GetDecimal accessor. Field names and labels come from the nested FieldsName and
 * FieldsDescription structs, and the table name comes from Definition, so renaming a property does
 * not by itself change the names handed to the fields.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DiefPA.Settings
{
    public class ContasContabeisDiefPa : TableAdapter
    {
        /// <summary>
        /// Only the Id field uses the longer constructor, with extra numeric and boolean arguments.
        /// The other fields pass just a name, a description, and either a DbType or a single
        /// number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
                                                           FieldsDescription.Id,
                                                           DbType.Int32,
                                                           11,
                                                           0,
                                                           true,
                                                           true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
                                                          FieldsDescription.EntidadeId,
                                                          DbType.Int32);
        private TableAdapterField m_DiefPaSettingId = new TableAdapterField(FieldsName.DiefPaSettingId,
                                                          FieldsDescription.DiefPaSettingId,
                                                          DbType.Int32);
        private TableAdapterField m_ContaContabilId = new TableAdapterField(FieldsName.ContaContabilId,
                                                          FieldsDescription.ContaContabilId,
                                                          15);
        private TableAdapterField m_ContaContabilNome = new TableAdapterField(FieldsName.ContaContabilNome,
                                                         FieldsDescription.ContaContabilNome,
                                                         100);
        private TableAdapterField m_Saldo = new TableAdapterField(FieldsName.Saldo,
                                                                                  FieldsDescription.Saldo,
                                                                                 DbType.Decimal);

        /// <summary>
        /// The false flag is passed unchanged to TableAdapter. The table name resolves to
        /// "ContasContabeisDiefPa" because Definition applies nameof to the class.
        /// </summary>
        public ContasContabeisDiefPa() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the fields and the table name are set
        /// up before CopyBy fills them from the given instance.
        /// </summary>
        public ContasContabeisDiefPa(ContasContabeisDiefPa pContasContabeisDiefPa) : this()
        {
            CopyBy(pContasContabeisDiefPa);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public int DiefPaSettingId
        {
            get { return m_DiefPaSettingId.GetInt32(); }
            set { m_DiefPaSettingId.Value = value; }
        }

        public string ContaContabilId
        {
            get { return m_ContaContabilId.GetString(); }
            set { m_ContaContabilId.Value = value; }
        }

        public string ContaContabilNome
        {
            get { return m_ContaContabilNome.GetString(); }
            set { m_ContaContabilNome.Value = value; }
        }

       

        public decimal Saldo
        {
            get { return m_Saldo.GetDecimal(); }
            set { m_Saldo.Value = value; }
        }


        /// <summary>
        /// TableName comes from nameof, so it follows the class name rather than a separately typed
        /// literal.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = nameof(ContasContabeisDiefPa);
        }

        /// <summary>
        /// Each value equals its own member name; for example, FieldsName.Saldo is "Saldo". These
        /// strings are the names passed to the field constructors above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string DiefPaSettingId = nameof(DiefPaSettingId);
            public static readonly string ContaContabilId = nameof(ContaContabilId);
            public static readonly string ContaContabilNome = nameof(ContaContabilNome);
            public static readonly string Saldo = nameof(Saldo);
        }

        /// <summary>
        /// These are Portuguese display labels passed alongside each field name. Changing them
        /// leaves the field names untouched.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade ID";
            public static readonly string DiefPaSettingId = "ID do DIEF PA";
            public static readonly string ContaContabilId = "ID da Conta Contábil";
            public static readonly string ContaContabilNome = "Nome da Conta Contábil";
            public static readonly string Saldo = "Saldo da Conta";
        }

    }
}
