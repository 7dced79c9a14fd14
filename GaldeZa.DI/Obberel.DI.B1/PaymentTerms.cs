/*
 * Maps the payment-term table OCTG, keyed by the integer GroupNum with the term's name as the only
 * other column; the company-database overload chains to the default constructor and then sets
 * DBName.
 */
namespace Obberel.DI.B1.PaymentTerms
{
    /// <summary>Condição de pagamento do SAP Business One (tabela OCTG), pelo GroupNum que o documento guarda.</summary>
    public class PaymentTerm : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string GroupNum = "GroupNum";
            public static readonly string PymntGroup = "PymntGroup";
        }

        private readonly TableAdapterField m_GroupNum = new TableAdapterField(FieldsName.GroupNum, "Código", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_PymntGroup = new TableAdapterField(FieldsName.PymntGroup, "Condição de pagamento", 100);

        public PaymentTerm() : base("OCTG", false) { }

        public PaymentTerm(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// GroupNum is writable so the key can be assigned; PymntGroup only reads.
        /// </summary>
        public int GroupNum { get => m_GroupNum.GetInt32(); set => m_GroupNum.Value = value; }
        public string PymntGroup => m_PymntGroup.GetString();
    }
}
