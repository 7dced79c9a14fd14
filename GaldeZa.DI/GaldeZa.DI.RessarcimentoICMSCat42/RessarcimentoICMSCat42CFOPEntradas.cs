/*
 * Maps one row of the RessarcimentoICMSCat42CFOPEntradas table onto a TableAdapter. The nested
 * structs supply the table name, the column names (each taken from its own identifier through
 * nameof) and the display captions. Each private TableAdapterField binds one column to the typed
 * property of the same name, so reads go through the field's typed getter and writes assign the
 * field's Value.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoICMSCat42CFOPEntradas : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSCat42CFOPEntradas";
        }

        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntityId = nameof(EntityId);
            public static readonly string Cfop = nameof(Cfop);
            public static readonly string Description = nameof(Description);
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntityId = "Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Description = "Descrição";
        }

        /// <summary>
        /// Id is the only field given a length, a scale and two extra flags. EntityId passes only a
        /// DbType, while Cfop and Description pass only a string length (4 and 400).
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);

        /// <summary>
        /// Passes the table name from Definition, so the adapter and the FieldsName constants stay
        /// in step when the name changes.
        /// </summary>
        public RessarcimentoICMSCat42CFOPEntradas() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chains to the parameterless constructor first so the table name is set before CopyBy
        /// fills the fields from the given instance.
        /// </summary>
        public RessarcimentoICMSCat42CFOPEntradas(RessarcimentoICMSCat42CFOPEntradas pRessarcimentoStCFOPEntradas) : this()
        {
            CopyBy(pRessarcimentoStCFOPEntradas);
        }


        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public string Cfop
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }
    }
}
