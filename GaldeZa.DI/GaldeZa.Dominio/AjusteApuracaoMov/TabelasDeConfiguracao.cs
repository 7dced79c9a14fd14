/*
 * Four table adapters hold per-entity configuration lists. DFLei5005Cfops, Decreto38455Cfops and
 * CreditoEstimuloCfops share one shape: an ID, the EntidadeId that scopes the row, and a CFOP text
 * of up to 10 characters, so an entity's list is all rows with its EntidadeId.
 * UsageCreditoEstimulo instead pairs a usage id with a boolean. In each class, column names come
 * from nameof on the FieldsName members and captions from FieldsDescription, and every property
 * reads and writes its TableAdapterField.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.Dominio.AjusteApuracaoMov
{
    /// <summary>CFOPs da entidade cujos documentos o estorno de débito e crédito da Lei 5.005 do DF considera.</summary>
    public class DFLei5005Cfops : TableAdapter
    {
        /// <summary>
        /// Table name handed to the base constructor; each class here maps its own table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DFLei5005Cfops";
        }

        public struct FieldsName
        {
            /// <summary>
            /// nameof(ID) yields the member's own name, so renaming a FieldsName member renames the
            /// database column too.
            /// </summary>
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Cfop = nameof(Cfop);
        }

        /// <summary>
        /// Display captions only; the column names come from FieldsName, not from these.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Cfop = "CFOP";
        }

        /// <summary>
        /// ID is the one field built with the extra 11, 0, true, true arguments, and the same
        /// declaration recurs in each class of this file.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The CFOP is stored as text of length 10; no format check happens in this class.
        /// </summary>
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 10);

        public DFLei5005Cfops() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// The properties read and write through the fields above, and the getters convert with
        /// GetInt32 or GetString.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }
    }

    /// <summary>CFOPs de saída da entidade que a dedução do ICMS antecipado do Decreto 38.455 (DF) soma.</summary>
    public class Decreto38455Cfops : TableAdapter
    {
        /// <summary>
        /// Same layout as DFLei5005Cfops but mapped to a different table, so a CFOP listed for one
        /// rule is not seen by the others.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Decreto38455Cfops";
        }

        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Cfop = nameof(Cfop);
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Cfop = "CFOP";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 10);

        public Decreto38455Cfops() : base(Definition.TableName)
        {
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }
    }

    /// <summary>CFOPs da entidade cujos movimentos o crédito estímulo desconsidera.</summary>
    public class CreditoEstimuloCfops : TableAdapter
    {
        /// <summary>
        /// Third copy of the same CFOP-list layout; changes to one class's fields do not carry over
        /// to the others.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CreditoEstimuloCfops";
        }

        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Cfop = nameof(Cfop);
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Cfop = "CFOP";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 10);

        public CreditoEstimuloCfops() : base(Definition.TableName)
        {
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }
    }

    /// <summary>Utilização de documento da entidade e se ela é atribuída ao crédito estímulo.</summary>
    public class UsageCreditoEstimulo : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "UsageCreditoEstimulo";
        }

        /// <summary>
        /// Unlike the CFOP tables, rows here key on a usage id and carry a flag, so a usage can be
        /// listed with Atribuido set to false.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string UsageId = nameof(UsageId);
            public static readonly string Atribuido = nameof(Atribuido);
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string UsageId = "Utilização";
            public static readonly string Atribuido = "Atribuído ao crédito estímulo";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_UsageId = new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32);
        /// <summary>
        /// Boolean column read with GetBoolean; a row can exist for a usage and still mark it as
        /// not assigned.
        /// </summary>
        private readonly TableAdapterField m_Atribuido = new TableAdapterField(FieldsName.Atribuido, FieldsDescription.Atribuido, DbType.Boolean);

        public UsageCreditoEstimulo() : base(Definition.TableName)
        {
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public int UsageId { get { return m_UsageId.GetInt32(); } set { m_UsageId.Value = value; } }
        public bool Atribuido { get { return m_Atribuido.GetBoolean(); } set { m_Atribuido.Value = value; } }
    }
}
