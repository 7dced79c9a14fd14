/*
 * Maps one row of the BlocPCfopsExclusos table, which holds a CFOP code per entity with a
 * description and two flags. Each public property reads or writes a private TableAdapterField. The
 * nested structs supply the table name, the column names and the labels those fields are built
 * with. The copy constructor runs the default constructor before CopyBy copies values from the
 * source instance.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class BlocPCfopsExclusos : TableAdapter
    {
        public BlocPCfopsExclusos() : base(Definition.TableName, true)
        { }

        /// <summary>
        /// Chaining to this() binds the new instance to Definition.TableName before CopyBy runs, so
        /// the copy maps to the same table as its source.
        /// </summary>
        public BlocPCfopsExclusos(BlocPCfopsExclusos pCfopsExclusos) : this()
        {
            CopyBy(pCfopsExclusos);
        }

        #region Values
        /// <summary>
        /// Getters convert the stored value through GetInt32, GetString or GetBool, while setters
        /// assign the raw value to the field.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntityId { get => m_EntityId.GetInt32(); set => m_EntityId.Value = value; }
        public string Cfop { get => m_Cfop.GetString(); set => m_Cfop.Value = value; }
        public string Description { get => m_Description.GetString(); set => m_Description.Value = value; }
        public bool Exclude { get => m_Exclude.GetBool(); set => m_Exclude.Value = value; }
        public bool SalesProduction { get => m_SalesProduction.GetBool(); set => m_SalesProduction.Value = value; }
        #endregion

        #region Fields
        /// <summary>
        /// Each field pairs a column name from FieldsName with a label from FieldsDescription, so
        /// the structs below must keep one entry per field.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);
        private readonly TableAdapterField m_Exclude = new TableAdapterField(FieldsName.Exclude, FieldsDescription.Exclude, DbType.Boolean);
        private readonly TableAdapterField m_SalesProduction = new TableAdapterField(FieldsName.SalesProduction, FieldsDescription.SalesProduction, DbType.Boolean);
        #endregion

        #region DEFINITIONS
        public struct Definition
        {
            /// <summary>
            /// nameof ties the table name to the class name, so renaming the class changes the
            /// table this adapter reads and writes.
            /// </summary>
            public static readonly string TableName = nameof(BlocPCfopsExclusos);
        }
        public struct FieldsName
        {
            /// <summary>
            /// Each column name equals its member name through nameof, so renaming a member renames
            /// the database column it maps to.
            /// </summary>
            public static readonly string Id = nameof(Id);
            public static readonly string EntityId = nameof(EntityId);
            public static readonly string Cfop = nameof(Cfop);
            public static readonly string Description = nameof(Description);
            public static readonly string Exclude = nameof(Exclude);
            public static readonly string SalesProduction = nameof(SalesProduction);
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Labels passed as the second TableAdapterField argument, next to the column names
            /// from FieldsName.
            /// </summary>
            public static readonly string Id = "Nº";
            public static readonly string EntityId = "Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Description = "Descrição";
            public static readonly string Exclude = "Receita Sujeita não Contribuição";
            public static readonly string SalesProduction = "Receita de Produto Produzido";
        }
        #endregion

    }
}
