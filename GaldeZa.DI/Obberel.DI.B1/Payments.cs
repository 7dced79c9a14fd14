/*
 * Maps incoming and outgoing payment headers and the rows that tie outgoing payments to the
 * documents they paid. OutgoingPayments reuses every column and property of IncomingPayment and
 * swaps only the table name, so code that reads one header type reads the other unchanged. The
 * headers follow the usual pattern of a FieldsName struct, one TableAdapterField per column and
 * DocEntry as the key.
 */
using System;
using System.Data;

namespace Obberel.DI.B1.Payments
{
    /// <summary>Contas a receber do SAP Business One (tabela ORCT): o recebimento, a data e se foi cancelado.</summary>
    public class IncomingPayment : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string DocDate = "DocDate";
            public static readonly string Canceled = "Canceled";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Nº interno", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, "Nº do documento", DbType.Int32);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, "Data de lançamento", DbType.DateTime);
        /// <summary>
        /// Canceled is one-character text exposed as a raw string, so callers compare it against
        /// the code themselves.
        /// </summary>
        private readonly TableAdapterField m_Canceled = new TableAdapterField(FieldsName.Canceled, "Cancelado", 1);

        public IncomingPayment() : base("ORCT", false) { }

        public IncomingPayment(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int DocEntry => m_DocEntry.GetInt32();
        public int DocNum => m_DocNum.GetInt32();
        public DateTime DocDate => m_DocDate.GetDateTime();
        public string Canceled => m_Canceled.GetString();
    }

    /// <summary>Contas a pagar do SAP Business One (tabela OVPM), com as mesmas colunas do recebimento.</summary>
    public class OutgoingPayments : IncomingPayment
    {
        /// <summary>
        /// The base constructor runs first and names ORCT; this body then replaces it with OVPM,
        /// keeping the columns IncomingPayment built.
        /// </summary>
        public OutgoingPayments()
        {
            TableName = "OVPM";
        }

        public OutgoingPayments(string companyDb) : this()
        {
            DBName = companyDb;
        }
    }

    /// <summary>Nota paga por um pagamento (tabela VPM2): DocNum é o pagamento, DocEntry e InvType a nota.</summary>
    public class OutgoingPaymentsLine : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocNum = "DocNum";
            public static readonly string InvoiceId = "InvoiceId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string InvType = "InvType";
        }

        /// <summary>
        /// DocNum and InvoiceId together are the key, so a payment covering several documents has
        /// one row per InvoiceId.
        /// </summary>
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, "Pagamento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_InvoiceId = new TableAdapterField(FieldsName.InvoiceId, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Nota", DbType.Int32);
        private readonly TableAdapterField m_InvType = new TableAdapterField(FieldsName.InvType, "Tipo da nota", DbType.Int32);

        /// <summary>
        /// No company-database overload exists for the lines; this class never sets DBName.
        /// </summary>
        public OutgoingPaymentsLine() : base("VPM2", false) { }

        /// <summary>
        /// InvoiceId has no property; only the payment number, the document entry and its type are
        /// readable.
        /// </summary>
        public int DocNum => m_DocNum.GetInt32();
        public int DocEntry => m_DocEntry.GetInt32();
        public int InvType => m_InvType.GetInt32();
    }
}
