/*
 * Maps one row of the "EntidadeComplementoImposto" table, which links an entity id to a usage id
 * alongside its own numeric Id. Every column is an Int32 field, exposed through a typed property
 * that reads and writes the underlying field value.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Entidades
{
    public class EntidadeComplementoImposto : TableAdapter
    {
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_UsageId = new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "EntidadeComplementoImposto";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string UsageId = "UsageId";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string UsageId = "Utilização";
        }

        /// <summary>
        /// Unlike EntidadeCategoriaImposto, this constructor does not register a relation log
        /// table.
        /// </summary>
        public EntidadeComplementoImposto() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the fields exist before CopyBy copies
        /// values from the given row.
        /// </summary>
        public EntidadeComplementoImposto(EntidadeComplementoImposto pEntidadeComplementoImposto) : this()
        {
            CopyBy(pEntidadeComplementoImposto);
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

        /// <summary>
        /// The value is stored as a plain integer with no check against any enum or lookup table.
        /// </summary>
        public int UsageId
        {
            get { return m_UsageId.GetInt32(); }
            set { m_UsageId.Value = value; }
        }
    }
}
