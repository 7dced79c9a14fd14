/*
 * Maps one row of the DefinicoesNcmRegistroC600 table through the TableAdapter base. Each private
 * TableAdapterField holds one column, and each public property reads or writes that field's value.
 * The table name and column names come from the nested structs, so the base constructor and the
 * field declarations use the same strings.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System.Data;

    using Obberel.DI;

    public class DefinicoesNcmRegistroC600 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra numeric and boolean arguments; the other three
        /// use shorter overloads.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// NCM and Description pass a number where the Int32 fields above pass a DbType.
        /// </summary>
        readonly TableAdapterField m_NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, 20);
        readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);

        public DefinicoesNcmRegistroC600() : base(Definition.TableName) { }

        /// <summary>
        /// Chains to the parameterless constructor so the table name is set before CopyBy fills the
        /// fields from the source instance.
        /// </summary>
        public DefinicoesNcmRegistroC600(DefinicoesNcmRegistroC600 ncm) : this()
        {
            CopyBy(ncm);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public string NCM
        {
            get => m_NCM.GetString();
            set => m_NCM.Value = value;
        }

        public string Description
        {
            get => m_Description.GetString();
            set => m_Description.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "DefinicoesNcmRegistroC600";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string NCM = "NCM";
            public static readonly string Description = "Description";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string NCM = "NCM";
            public static readonly string Description = "Descrição";
        }
    }
}
