/*
 * Maps six SAP Business One tables onto TableAdapter subclasses: warehouses, the stock journal,
 * production orders, accounts, payment methods and NCM codes. Each class lists its column names in
 * a nested FieldsName struct. It builds one readonly TableAdapterField per column from that name,
 * a Portuguese caption and either an integer size or a DbType, with 19, 6 after most decimals, and
 * marks key columns with Key = true. The table name goes to the base constructor, and the
 * overloads taking a company database chain to the default constructor before setting DBName.
 * Typed properties read back through GetString, GetInt32, GetDateTime or GetDecimal, and the few
 * setters write straight into Value.
 */
using System;
using System.Data;

namespace Obberel.DI.B1.Warehouses
{
    /// <summary>Depósito do SAP Business One (tabela OWHS).</summary>
    public class Warehouse : TableAdapter
    {
        /// <summary>
        /// Public column names, so the fields here and any code that builds a filter refer to the
        /// same strings.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string WhsCode = "WhsCode";
            public static readonly string WhsName = "WhsName";
            public static readonly string BPLid = "BPLid";
        }

        /// <summary>
        /// WhsCode is the only key and has width 8, the same width Item.DfltWH and
        /// ProductionOrder.Warehouse use for warehouse codes.
        /// </summary>
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8) { Key = true };
        private readonly TableAdapterField m_WhsName = new TableAdapterField(FieldsName.WhsName, "Nome", 100);
        private readonly TableAdapterField m_BPLid = new TableAdapterField(FieldsName.BPLid, "Filial", DbType.Int32);

        /// <summary>
        /// Binds the adapter to OWHS without naming a company database; the overload below chains
        /// here first and only then sets DBName.
        /// </summary>
        public Warehouse() : base("OWHS", false) { }

        public Warehouse(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// The one writable property is the key, and assigning it writes straight into the field's
        /// Value; the other two only read.
        /// </summary>
        public string WhsCode { get { return m_WhsCode.GetString(); } set { m_WhsCode.Value = value; } }
        public string WhsName => m_WhsName.GetString();
        public int BPLid => m_BPLid.GetInt32();
    }
}

namespace Obberel.DI.B1.WhseJournal
{
    /// <summary>Diário de estoque do SAP Business One (tabela OINM): cada entrada e saída de item.</summary>
    public class WhseJournal : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string TransNum = "TransNum";
            public static readonly string TransType = "TransType";
            public static readonly string CreatedBy = "CreatedBy";
            public static readonly string BASE_REF = "BASE_REF";
            public static readonly string DocLineNum = "DocLineNum";
            public static readonly string DocDate = "DocDate";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string InQty = "InQty";
            public static readonly string OutQty = "OutQty";
        }

        /// <summary>
        /// TransNum is the single key column, so one instance stands for one journal movement.
        /// </summary>
        private readonly TableAdapterField m_TransNum = new TableAdapterField(FieldsName.TransNum, "Transação", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, "Tipo do documento", DbType.Int32);
        /// <summary>
        /// CreatedBy is mapped as an integer while BASE_REF is text of width 11, so comparing the
        /// two needs a conversion.
        /// </summary>
        private readonly TableAdapterField m_CreatedBy = new TableAdapterField(FieldsName.CreatedBy, "Documento", DbType.Int32);
        private readonly TableAdapterField m_BASE_REF = new TableAdapterField(FieldsName.BASE_REF, "Número do documento", 11);
        private readonly TableAdapterField m_DocLineNum = new TableAdapterField(FieldsName.DocLineNum, "Linha", DbType.Int32);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, "Data", DbType.DateTime);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50);
        /// <summary>
        /// Entries and exits are kept as two decimal columns rather than one signed quantity,
        /// declared with the same 19, 6 as the other quantity columns here.
        /// </summary>
        private readonly TableAdapterField m_InQty = new TableAdapterField(FieldsName.InQty, "Entrada", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_OutQty = new TableAdapterField(FieldsName.OutQty, "Saída", DbType.Decimal, 19, 6);

        /// <summary>
        /// Unlike the other adapters in this file, no typed properties are declared for these
        /// columns.
        /// </summary>
        public WhseJournal() : base("OINM", false) { }

        public WhseJournal(string companyDb) : this()
        {
            DBName = companyDb;
        }
    }
}

namespace Obberel.DI.B1.ProductionOrders
{
    /// <summary>Situação da ordem de produção (OWOR.Status).</summary>
    public enum ProductionOrderStatusType
    {
        /// <summary>
        /// Each member's value is the one-character code stored in the column, so a character read
        /// from it can be cast straight to the enum.
        /// </summary>
        Planned = 'P',
        Released = 'R',
        Closed = 'L',
        Cancelled = 'C'
    }

    /// <summary>Ordem de produção do SAP Business One (tabela OWOR).</summary>
    public class ProductionOrder : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string Type = "Type";
            public static readonly string Status = "Status";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string PostDate = "PostDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string CloseDate = "CloseDate";
            public static readonly string CmpltQty = "CmpltQty";
            public static readonly string Warehouse = "Warehouse";
        }

        /// <summary>
        /// DocEntry alone is the key; DocNum is mapped but is not part of it.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Ordem", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, "Número", DbType.Int32);
        /// <summary>
        /// Type and Status are one-character text columns; only Status is turned into an enum
        /// below.
        /// </summary>
        private readonly TableAdapterField m_Type = new TableAdapterField(FieldsName.Type, "Tipo", 1);
        private readonly TableAdapterField m_Status = new TableAdapterField(FieldsName.Status, "Situação", 1);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50);
        private readonly TableAdapterField m_PostDate = new TableAdapterField(FieldsName.PostDate, "Data da ordem", DbType.DateTime);
        private readonly TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, "Data de conclusão", DbType.DateTime);
        private readonly TableAdapterField m_CloseDate = new TableAdapterField(FieldsName.CloseDate, "Data de encerramento", DbType.DateTime);
        private readonly TableAdapterField m_CmpltQty = new TableAdapterField(FieldsName.CmpltQty, "Quantidade concluída", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Warehouse = new TableAdapterField(FieldsName.Warehouse, "Depósito", 8);

        public ProductionOrder() : base("OWOR", false) { }

        public ProductionOrder(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int DocEntry => m_DocEntry.GetInt32();
        public string ItemCode => m_ItemCode.GetString();
        /// <summary>
        /// Appending "P" before taking the first character turns an empty or null string into
        /// Planned: "" gives "P", while "R" gives "RP" and so Released, since only the first
        /// character is used.
        /// </summary>
        public ProductionOrderStatusType Status => (ProductionOrderStatusType)(m_Status.GetString() + "P")[0];
        public DateTime PostDate => m_PostDate.GetDateTime();
        public DateTime DueDate => m_DueDate.GetDateTime();
    }
}

namespace Obberel.DI.B1.ChartOfAccounts
{
    /// <summary>Conta contábil do SAP Business One (tabela OACT).</summary>
    public class ChartOfAccount : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AcctCode = "AcctCode";
            public static readonly string AcctName = "AcctName";
        }

        private readonly TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, "Conta", 15) { Key = true };
        private readonly TableAdapterField m_AcctName = new TableAdapterField(FieldsName.AcctName, "Nome", 100);

        public ChartOfAccount() : base("OACT", false) { }

        public ChartOfAccount(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Code and name are both writable, so an instance can be filled from code and not only by
        /// a read.
        /// </summary>
        public string AcctCode { get => m_AcctCode.GetString(); set => m_AcctCode.Value = value; }
        public string AcctName { get => m_AcctName.GetString(); set => m_AcctName.Value = value; }

        /// <summary>Saldo da conta (OACT.CurrTotal); a DIEF-PA o preenche com débito menos crédito do período.</summary>
        public decimal CurrTotal { get => m_CurrTotal.GetDecimal(); set => m_CurrTotal.Value = value; }
        /// <summary>
        /// Declared after the property that uses it, which is fine because C# runs every field
        /// initializer before any constructor body; the column name is a literal and no precision
        /// or scale is given.
        /// </summary>
        private readonly TableAdapterField m_CurrTotal = new TableAdapterField("CurrTotal", "Saldo", System.Data.DbType.Decimal);
    }
}

namespace Obberel.DI.B1.PaymentMethods
{
    /// <summary>Se a forma de pagamento é transferência bancária (OPYM.BankTransf).</summary>
    public enum eBankTransf
    {
        /// <summary>
        /// The char values match the Y and N stored in OPYM.BankTransf.
        /// </summary>
        Sim = 'Y',
        Nao = 'N'
    }

    /// <summary>Forma de pagamento do SAP Business One (tabela OPYM).</summary>
    public class PaymentMethod : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string PayMethCod = "PayMethCod";
            public static readonly string Descript = "Descript";
            public static readonly string BankTransf = "BankTransf";
        }

        private readonly TableAdapterField m_PayMethCod = new TableAdapterField(FieldsName.PayMethCod, "Forma de pagamento", 15) { Key = true };
        private readonly TableAdapterField m_Descript = new TableAdapterField(FieldsName.Descript, "Descrição", 100);
        private readonly TableAdapterField m_BankTransf = new TableAdapterField(FieldsName.BankTransf, "Transferência bancária", 1);

        /// <summary>
        /// The only adapter in this file without a company-database overload; this class never sets
        /// DBName.
        /// </summary>
        public PaymentMethod() : base("OPYM", false) { }

        public string PayMethCod => m_PayMethCod.GetString();
        public string Descript => m_Descript.GetString();
        /// <summary>
        /// Only an exact "Y" maps to Sim; "N", a lowercase "y", an empty string or null all give
        /// Nao.
        /// </summary>
        public eBankTransf BankTransf => m_BankTransf.GetString() == "Y" ? eBankTransf.Sim : eBankTransf.Nao;
    }
}

namespace Obberel.DI.B1.Itens
{
    /// <summary>Código NCM do SAP Business One (tabela ONCM), pelo AbsEntry que OITM.NCMCode guarda.</summary>
    public class NCMCode : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsEntry = "AbsEntry";
            public static readonly string NcmCode = "NcmCode";
        }

        private readonly TableAdapterField m_AbsEntry = new TableAdapterField(FieldsName.AbsEntry, "Id", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_NcmCode = new TableAdapterField(FieldsName.NcmCode, "NCM", 20);

        public NCMCode() : base("ONCM", false) { }

        public NCMCode(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// AbsEntry is writable so the key can be placed on an instance; NcmCode, the code text of
        /// width 20, only reads.
        /// </summary>
        public int AbsEntry { get { return m_AbsEntry.GetInt32(); } set { m_AbsEntry.Value = value; } }
        public string NcmCode => m_NcmCode.GetString();
    }
}
