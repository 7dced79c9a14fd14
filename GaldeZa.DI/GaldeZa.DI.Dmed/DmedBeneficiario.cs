/*
 * Maps one row of the DmedBeneficiario table onto typed properties. Each column is held in a
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription. Each
 * property reads through that field's typed getter and writes by assigning its Value. The
 * constructor binds the base TableAdapter to the table name, and a second constructor builds an
 * instance from an existing one.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Dmed
{
    public class DmedBeneficiario : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DmedBeneficiario";
        }
        /// <summary>
        /// Column names passed as the first argument of each TableAdapterField below.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DmedPeriodoId = "DmedPeriodoId";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataNascimento = "DataNascimento";
            public static readonly string ValorPago = "ValorPago";
        }
        /// <summary>
        /// Labels passed next to each column name; the label for ValorPago is read through the
        /// member named ValorPagoAno.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DmedPeriodoId = "DmedPeriodoId";
            public static readonly string Cpf = "Cpf";
            public static readonly string Nome = "Nome";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataNascimento = "DataNascimento";
            public static readonly string ValorPagoAno = "ValorPago";
}


        /// <summary>
        /// Id alone passes extra arguments after its type (11, 0, true, true); the other numeric
        /// and date fields pass only a DbType, and Cpf and Nome pass a number instead of a type.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DmedPeriodoId = new TableAdapterField(FieldsName.DmedPeriodoId, FieldsDescription.DmedPeriodoId, DbType.Int32);
        private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, FieldsDescription.Cpf, 20);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 150);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_DataNascimento = new TableAdapterField(FieldsName.DataNascimento, FieldsDescription.DataNascimento, DbType.DateTime);
        private TableAdapterField m_ValorPago = new TableAdapterField(FieldsName.ValorPago, FieldsDescription.ValorPagoAno, DbType.Decimal);
        public DmedBeneficiario() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Runs the parameterless constructor first, so the base is set up with the table name
        /// before the source instance is handed to the base class's CopyBy.
        /// </summary>
        public DmedBeneficiario(DmedBeneficiario movimento) : this()
        {
            CopyBy(movimento);
        }

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int DmedPeriodoId { get => m_DmedPeriodoId.GetInt32(); set => m_DmedPeriodoId.Value = value; }
        public string Cpf { get => m_Cpf.GetString(); set => m_Cpf.Value = value; }
        public string Nome { get => m_Nome.GetString(); set => m_Nome.Value = value; }
        public int ObjType { get => m_ObjType.GetInt32(); set => m_ObjType.Value = value; }
        public int DocEntry { get => m_DocEntry.GetInt32(); set => m_DocEntry.Value = value; }
        /// <summary>
        /// A stored DateTime.MinValue reads back as null, so callers see null for both an explicit
        /// null and MinValue; any other stored date is returned as is. Setting null assigns null to
        /// the field's Value.
        /// </summary>
        public DateTime? DataNascimento { get => m_DataNascimento.GetDateTime().Equals(DateTime.MinValue) ? (DateTime?)null : m_DataNascimento?.GetDateTime(); set => m_DataNascimento.Value = value; }
        public decimal ValorPago { get => m_ValorPago.GetDecimal(); set => m_ValorPago.Value = value; }

    }
}
