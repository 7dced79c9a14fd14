/*
 * Maps one row of the DmedRegistroCpf table, pairing a document identified by DocEntry and ObjType
 * with a CPF, a name and a decimal total. Each property reads and writes through its
 * TableAdapterField. The copy constructor first runs the parameterless one, which sets the table
 * name, then passes the source to CopyBy.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Dmed
{
    public class DmedRegistroCpf : TableAdapter
    {
        /// <summary>
        /// Id is built with the same extra arguments as the Id field of DmedPeriodo.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, 20);
        private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 150);
        /// <summary>
        /// A decimal column read with GetDecimal, so totals keep their fractional digits.
        /// </summary>
        private TableAdapterField m_ValorTotal = new TableAdapterField(FieldsName.ValorTotal, FieldsDescription.ValorTotal, DbType.Decimal);

        public DmedRegistroCpf() : base(Definition.TableName, false)
        {
        }

        public DmedRegistroCpf(DmedRegistroCpf movimento) : this()
        {
            CopyBy(movimento);
        }

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }
        public string ObjType { get => m_ObjType.GetString(); set => m_ObjType.Value = value; }
        public string Cpf { get => m_Cpf.GetString(); set => m_Cpf.Value = value; }
        public string Nome { get => m_Nome.GetString(); set => m_Nome.Value = value; }
        public decimal ValorTotal { get => m_ValorTotal.GetDecimal(); set => m_ValorTotal.Value = value; }

        public struct Definition
        {
            public static readonly string TableName = "DmedRegistroCpf";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            /// <summary>
            /// DmedPeriodoId has a name and a label here but no TableAdapterField or property, so
            /// it exists only as a column-name string. The same column names from DmedMovimento and
            /// DmedBeneficiario are used as filter keys in DmedPeriodo.
            /// </summary>
            public static readonly string DmedPeriodoId = "DmedPeriodoId";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string ValorTotal = "ValorTotal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo de Documento";
            public static readonly string DmedPeriodoId = "N° do Periodo";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string ValorTotal = "ValorTotal";
        }
    }
}
