/*
 * Maps one row of the DepositoTerceiro table, which links a warehouse code and name to a business
 * partner code, name and address under an entity id. Each column is a TableAdapterField that takes
 * its column name from FieldsName and its label from FieldsDescription. The public properties read
 * and write those fields' values. The constructor wires a before-add handler that runs two
 * duplicate checks against the table in a fixed order and rejects the record by throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.Entidades
{
    public class DepositoTerceiro : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DepositoTerceiro";

        }

        public struct FieldsName
        {
            public readonly static string Id = "Id";

            public readonly static string EntidadeId = "EntidadeId";

            public readonly static string WhsCode = "WhsCode";

            public readonly static string WhsName = "WhsName";

            public readonly static string CardCode = "CardCode";

            public readonly static string CardName = "CardName";

            public readonly static string CodeAddress = "CodeAddress";

        }

        public struct FieldsDescription
        {
            public readonly static string Id = "Nº";

            public readonly static string EntidadeId = "Entidade";

            public readonly static string WhsCode = "Depósito";

            public readonly static string WhsName = "Nome Depósito";

            public readonly static string CardCode = "Cód. Parceiro";

            public readonly static string CardName = "Nome Parceiro";

            public readonly static string CodeAddress = "Código do Endereço";

        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, FieldsDescription.WhsCode, 8);

        private readonly TableAdapterField m_WhsName = new TableAdapterField(FieldsName.WhsName, FieldsDescription.WhsName, 100);

        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 25);

        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 100);

        private readonly TableAdapterField m_CodeAddress = new TableAdapterField(FieldsName.CodeAddress, FieldsDescription.CodeAddress, 100);

        /// <summary>
        /// This constructor subscribes the handler, and the copy constructor chains here with
        /// this(). Every instance, copied or not, therefore runs the duplicate checks when it is
        /// added.
        /// </summary>
        public DepositoTerceiro() : base(Definition.TableName)
        {
            OnBeforeAdd += DepositoTerceiro_OnBeforeAdd;
        }

        /// <summary>
        /// The order matters. The entity-and-warehouse check runs first, so a record that clashes
        /// on both gets the message naming the existing partner rather than the generic one from
        /// the second check.
        /// </summary>
        private void DepositoTerceiro_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidDuplicationWarehouseForBusinessPatner();
            ValidDuplicationWarehouse();
        }

        /// <summary>
        /// Looks up rows with this record's EntidadeId and WhsCode, so a warehouse can be linked to
        /// only one partner per entity. For example, EntidadeId 5 with WhsCode "01" against a
        /// stored row (5, "01", partner C001) throws an error naming "01" and C001. Only the first
        /// match is used for the message.
        /// </summary>
        private void ValidDuplicationWarehouseForBusinessPatner()
        {
            TableQuery query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_EntidadeId, EntidadeId));
            query.Where.Add(new QueryParam(m_WhsCode, WhsCode));

            DepositoTerceiro tempDepositoTerceiro = FillCollection<DepositoTerceiro>(query).FirstOrDefault();

            if (tempDepositoTerceiro != null)
            {
                throw new Exception($"O depósito {tempDepositoTerceiro.WhsCode}-{tempDepositoTerceiro.WhsName} já está vinculado ao parceiro {tempDepositoTerceiro.CardCode}-{tempDepositoTerceiro.CardName}");
            }
        }

        /// <summary>
        /// Adds an equality condition for each entry in Collumns using its current value. It then
        /// drops the first condition and throws if any stored row matches all the remaining ones.
        /// </summary>
        private void ValidDuplicationWarehouse()
        {
            TableQuery query = new TableQuery(this);

            foreach (var definition in Collumns)
            {
                query.Where.Add(new QueryParam(definition, definition.Value));
            }

            // RemoveAt(0) removes whichever condition came from the first entry of Collumns.
            // Changing that order changes which column is left out of the comparison.
            query.Where.RemoveAt(0);

            List<DepositoTerceiro> depositos = FillCollection<DepositoTerceiro>(query);

            if (depositos.Count > 0)
            {
                throw new Exception("Existem registro duplicados");
            }
        }

        /// <summary>
        /// Chains to this() so the add handler is wired before CopyBy copies the source's values
        /// into the new object.
        /// </summary>
        public DepositoTerceiro(DepositoTerceiro pEntidadeDeposito) : this()
        {
            CopyBy(pEntidadeDeposito);
        }

        /// <summary>
        /// Each property reads through GetInt32 or GetString on its backing field and writes by
        /// assigning Value. Every column below follows the same pattern.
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

        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }

        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        public string CodeAddress { get { return m_CodeAddress.GetString(); } set { m_CodeAddress.Value = value; } }

    }
}
