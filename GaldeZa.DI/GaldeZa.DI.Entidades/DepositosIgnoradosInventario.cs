/*
 * Maps one row of the DepositosIgnoradosInventario table, holding a warehouse code and name under
 * an entity id. Column names come from FieldsName and labels from FieldsDescription, and each pair
 * feeds one TableAdapterField. The properties read and write those fields' values. No event
 * handler is wired, so this record runs no duplicate check before an add.
 */
using System;
using System.Data;
using Obberel.DI;


namespace GaldeZa.DI.Entidades
{
    public class DepositosIgnoradosInventario : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DepositosIgnoradosInventario";

        }

        public struct FieldsName
        {
            public readonly static string Id = "Id";

            public readonly static string EntidadeId = "EntidadeId";

            public readonly static string WhsCode = "WhsCode";

            public readonly static string WhsName = "WhsName";

        }

        public struct FieldsDescription
        {
            public readonly static string Id = "Nº";

            public readonly static string EntidadeId = "Entidade";

            public readonly static string WhsCode = "Depósito";

            public readonly static string WhsName = "Nome Depósito";

        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, FieldsDescription.WhsCode, 8);

        private readonly TableAdapterField m_WhsName = new TableAdapterField(FieldsName.WhsName, FieldsDescription.WhsName, 100);

        /// <summary>
        /// Only passes the table name to the base class and subscribes to no events.
        /// </summary>
        public DepositosIgnoradosInventario() : base(Definition.TableName)
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name is set before CopyBy copies
        /// the source's values.
        /// </summary>
        public DepositosIgnoradosInventario(DepositosIgnoradosInventario pDepositosIgnoradosInventario) : this()
        {
            CopyBy(pDepositosIgnoradosInventario);
        }

        /// <summary>
        /// Each property reads through GetInt32 or GetString and writes by assigning the field's
        /// Value.
        /// </summary>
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

        public string WhsCode
        {
            get { return m_WhsCode.GetString(); }
            set { m_WhsCode.Value = value; }
        }

        public string WhsName
        {
            get { return m_WhsName.GetString(); }
            set { m_WhsName.Value = value; }
        }

    }
}
