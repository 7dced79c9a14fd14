/*
 * Maps one row of the BlocPCfops table to typed properties through the inherited TableAdapter.
 * Each column lives in a private TableAdapterField built from a name in FieldsName and a label in
 * FieldsDescription. Each property reads its field with a typed getter and writes by assigning the
 * field's Value. The copy constructor first runs the parameterless one, which gives the table name
 * to the base, then fills the new instance from another one with CopyBy.
 */
using System;
using System.Text;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class BlocPCfops : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra trailing arguments. The string columns below
        /// pass a plain integer instead of a DbType, while the int and bool columns pass only a
        /// DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(BlocPCfops.FieldsName.Id, BlocPCfops.FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntityId = new TableAdapterField(BlocPCfops.FieldsName.EntityId, BlocPCfops.FieldsDescription.EntityId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(BlocPCfops.FieldsName.Cfop, BlocPCfops.FieldsDescription.Cfop, 4);
        private readonly TableAdapterField m_Description = new TableAdapterField(BlocPCfops.FieldsName.Description, BlocPCfops.FieldsDescription.Description, 400);
        private readonly TableAdapterField m_Exclude = new TableAdapterField(BlocPCfops.FieldsName.Exclude, BlocPCfops.FieldsDescription.Exclude, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_SalesProduction = new TableAdapterField(BlocPCfops.FieldsName.SalesProduction, BlocPCfops.FieldsDescription.SalesProduction, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_Utilizacao = new TableAdapterField(BlocPCfops.FieldsName.Utilizacao, BlocPCfops.FieldsDescription.Utilizacao, System.Data.DbType.Int32);
        private readonly TableAdapterField m_UtilizacaoDescricao = new TableAdapterField(BlocPCfops.FieldsName.UtilizacaoDescricao, BlocPCfops.FieldsDescription.UtilizacaoDescricao, 400);


        /// <summary>
        /// Passes Definition.TableName to the base, which ties this adapter to the BlocPCfops
        /// table.
        /// </summary>
        public BlocPCfops()
            : base(BlocPCfops.Definition.TableName, true)
        {
        }

        /// <summary>
        /// Chaining to this() gives the new object the same table setup as a fresh instance before
        /// CopyBy reads values from pBlocPCfops.
        /// </summary>
        public BlocPCfops(BlocPCfops pBlocPCfops)
            : this()
        {
            CopyBy(pBlocPCfops);
        }

        public int Id
        {
            // Reads go through the field's typed getter, so TableAdapterField, not this class,
            // decides what comes back for an unset column.
            get { return m_Id.GetInt32(); }
            // The setter stores the value as given, with no range or length checks in this class.
            set { m_Id.Value = value; }
        }

        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public string Cfop
        {
            // Cfop, Description and UtilizacaoDescricao are the only string-backed columns.
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }

        public bool Exclude
        {
            get { return m_Exclude.GetBoolean(); }
            set { m_Exclude.Value = value; }
        }

        public bool SalesProduction
        {
            get { return m_SalesProduction.GetBoolean(); }
            set { m_SalesProduction.Value = value; }
        }

        public int Utilizacao
        {
            get { return m_Utilizacao.GetInt32(); }
            set { m_Utilizacao.Value = value; }
        }

        public string UtilizacaoDescricao
        {
            get { return m_UtilizacaoDescricao.GetString(); }
            set { m_UtilizacaoDescricao.Value = value; }
        }

        public struct Definition
        {
            /// <summary>
            /// This is static readonly, so it is set before any instance constructor reads it for
            /// the base call.
            /// </summary>
            public static readonly string TableName = "BlocPCfops";
        }
        public struct FieldsName
        {
            /// <summary>
            /// These strings are the column names passed to the TableAdapterField instances above,
            /// so renaming one changes which column that field maps to.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string EntityId = "EntityId";
            public static readonly string Cfop = "Cfop";
            public static readonly string Description = "Description";
            public static readonly string Exclude = "Exclude";
            public static readonly string SalesProduction = "SalesProduction";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string UtilizacaoDescricao = "UtilizacaoDescricao";
        }
        public struct FieldsDescription
        {
            /// <summary>
            /// These are human-readable labels, paired one to one with the names in FieldsName and
            /// passed alongside them to each field.
            /// </summary>
            public static readonly string Id = "Nº";
            public static readonly string EntityId = "Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Description = "Descrição";
            public static readonly string Exclude = "Receita Sujeita não Contribuição";
            public static readonly string SalesProduction = "Receita de Produto Produzido";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string UtilizacaoDescricao = "Descrição Utilização";
        }

    }
}
