using System.Data;

namespace Obberel.DI.B1.NotaFiscal
{
    /// <summary>Código de situação tributária (CST) do SAP Business One (tabela OCST do banco da empresa).</summary>
    public class NotaFiscalCstCode : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string CODE = "Code";
            public static readonly string Descr = "Descr";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.CODE, "Código", 8) { Key = true };
        private readonly TableAdapterField m_Descr = new TableAdapterField(FieldsName.Descr, "Descrição", 254);

        public NotaFiscalCstCode() : base("OCST", false) { }

        public string Code => m_Code.GetString();

        public string Descr => m_Descr.GetString();
    }
}
