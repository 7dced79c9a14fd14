/*
 * Maps rows of the IcmsIncentivadoGoiasCfops table, each tying a four-character CFOP and a
 * description to an entity id, with an Ativo flag. Properties read and write their
 * TableAdapterField directly. The copy constructor opens the same table through the parameterless
 * constructor before CopyBy fills in the values.
 */
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    public class IcmsIncentivadoGoiasCfops : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer constructor (11, 0, true, true).
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);
        /// <summary>
        /// Ativo has no entry in FieldsName or FieldsDescription; its column name and description
        /// are both the literal "Ativo", so a rename has to be made here.
        /// </summary>
        private readonly TableAdapterField m_Ativo = new TableAdapterField("Ativo", "Ativo", System.Data.DbType.Boolean);
        public bool Ativo { get => m_Ativo.GetBoolean(); set => m_Ativo.Value = value; }

        public struct Definition
        {
            public static readonly string TableName = "IcmsIncentivadoGoiasCfops";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Cfop = "Cfop";
            public static readonly string Description = "Description";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";

            public static readonly string EntidadeId = "Entidade";

            public static readonly string Cfop = "CFOP";

            public static readonly string Description = "Descrição";

        }

        /// <summary>
        /// The table name is fixed by Definition.TableName; no company database is passed.
        /// </summary>
        public IcmsIncentivadoGoiasCfops() : base(Definition.TableName, false)
        {
        }

        public IcmsIncentivadoGoiasCfops(IcmsIncentivadoGoiasCfops cfop) : this()
        {
            // Copies field values only after this() has bound the new instance to the same table.
            CopyBy(cfop);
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

        public string Cfop
        {
            get => m_Cfop.GetString();
            set => m_Cfop.Value = value;
        }

        public string Description
        {
            get => m_Description.GetString();
            set => m_Description.Value = value;
        }
    }
}
