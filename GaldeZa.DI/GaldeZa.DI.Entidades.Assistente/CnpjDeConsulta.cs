/*
 * Holds one identity to look up (a CNPJ or CPF, a trade name and a company database name) in
 * TableAdapterField objects owned by this TableAdapter. Each property reads through GetString and
 * writes the field's Value directly, so the fields are the only storage. The nested FieldsName and
 * FieldsDescription structs supply the column name and label that each field is built with.
 */
using Obberel.DI;

namespace GaldeZa.DI.Entidades.Assistente
{
    public class CnpjDeConsulta : TableAdapter
    {
        private readonly TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 18);
        private readonly TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 14);
        private readonly TableAdapterField m_NomeFantasia = new TableAdapterField(FieldsName.NomeFantasia, FieldsDescription.NomeFantasia, 60);
        private readonly TableAdapterField m_CompanyDb = new TableAdapterField(FieldsName.CompanyDb, FieldsDescription.CompanyDb, 128);
        /// <summary>
        /// No setup of its own; the fields are already built by their initializers.
        /// </summary>
        public override void Create() {}

        public struct FieldsName
        {
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string NomeFantasia = "NomeFantasia";
            public static readonly string CompanyDb = "CompanyDb";
        }

        public struct FieldsDescription
        {
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            /// <summary>
            /// Only this label differs from its column name, by the added space.
            /// </summary>
            public static readonly string NomeFantasia = "Nome Fantasia";
            public static readonly string CompanyDb = "CompanyDb";
        }

        public string CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }

        public string CPF
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }
        public string NomeFantasia
        {
            get { return m_NomeFantasia.GetString(); }
            set { m_NomeFantasia.Value = value; }
        }
        public string CompanyDb
        {
            get { return m_CompanyDb.GetString(); }
            set { m_CompanyDb.Value = value; }
        }
    }
}
