using System;
using System.Collections.Generic;
using System.Data;

namespace Obberel.DI.B1.Documents
{
    /// <summary>
    /// Cabeçalho de um documento de marketing do SAP Business One (O + sufixo do tipo: OINV, OPCH, ...), com as linhas
    /// (sufixo + 1) e as parcelas (sufixo + 6) lidas da tabela do mesmo tipo.
    /// </summary>
    public class Document : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocStatus = "DocStatus";
            public static readonly string DocDate = "DocDate";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string DocTotal = "DocTotal";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string GroupNum = "GroupNum";
            public static readonly string PeyMethod = "PeyMethod";
            public static readonly string Model = "Model";
            public static readonly string CANCELED = "CANCELED";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string SubStr = "SubStr";
            public static readonly string BPLId = "BPLId";
        }

        /// <summary>Tipo da nota fiscal de entrada (OPCH).</summary>
        public const eDocumentObjectType TypeDocPi = eDocumentObjectType.PurchaseInvoices;

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, "Número", DbType.Int32);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, "Tipo", 20);
        private readonly TableAdapterField m_DocStatus = new TableAdapterField(FieldsName.DocStatus, "Situação", 1);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, "Data de lançamento", DbType.DateTime);
        private readonly TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, "Data do documento", DbType.DateTime);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15);
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, "Nome do parceiro", 100);
        private readonly TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, "Total", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, "Número da nota", DbType.Int32);
        private readonly TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, "Série", 3);
        private readonly TableAdapterField m_GroupNum = new TableAdapterField(FieldsName.GroupNum, "Condição de pagamento", DbType.Int16);
        private readonly TableAdapterField m_PeyMethod = new TableAdapterField(FieldsName.PeyMethod, "Forma de pagamento", 15);
        private readonly TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, "Modelo da nota", DbType.Int32);
        private readonly TableAdapterField m_Canceled = new TableAdapterField(FieldsName.CANCELED, "Cancelado", 1);
        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, "Sequência", DbType.Int32);
        private readonly TableAdapterField m_SubStr = new TableAdapterField(FieldsName.SubStr, "Subsérie", 3);
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", DbType.Int32);

        public Document() : base("OINV", false) { }

        public Document(string companyDb, eDocumentObjectType type) : base("O" + DocumentObjectType.GetTableNameSufix(type), false)
        {
            DBName = companyDb;
        }

        public int DocEntry { get { return m_DocEntry.GetInt32(); } set { m_DocEntry.Value = value; } }
        public int DocNum => m_DocNum.GetInt32();
        public eDocumentObjectType ObjType => DocumentObjectType.ToDocumentObjectTypeEnum(m_ObjType.GetString());
        public string DocStatus => m_DocStatus.GetString();
        public DateTime DocDate => m_DocDate.GetDateTime();
        public DateTime TaxDate => m_TaxDate.GetDateTime();
        public string CardCode => m_CardCode.GetString();
        public string CardName => m_CardName.GetString();
        public decimal DocTotal => m_DocTotal.GetDecimal();
        public int Serial => m_Serial.GetInt32();
        public string SeriesStr => m_SeriesStr.GetString();
        public int GroupNum => m_GroupNum.GetInt32();
        public string PeyMethod => m_PeyMethod.GetString();
        public int Model => m_Model.GetInt32();
        public int SeqCode => m_SeqCode.GetInt32();
        public string SubStr => m_SubStr.GetString();
        public int BPLId => m_BPLId.GetInt32();

        public List<Line> Lines { get; private set; } = new List<Line>();

        public List<Installment> Installments { get; private set; } = new List<Installment>();

        /// <summary>Lê as linhas do documento; já lidas, só as lê de novo com reload.</summary>
        public void FillLines(bool reload = false)
        {
            if (Lines.Count > 0 && !reload) return;
            Lines = Children<Line>("1");
        }

        public void FillInstallments()
        {
            Installments = Children<Installment>("6");
        }

        private List<T> Children<T>(string tableSufix) where T : TableAdapter, new()
        {
            var child = new T { TableName = TableName.Substring(1) + tableSufix, DBName = DBName };
            var query = new TableQuery(child, false);
            query.Where.Add(new QueryParam(child.Collumns[FieldsName.DocEntry], DocEntry));
            return child.FillCollection<T>(query);
        }
    }

    /// <summary>Linha de um documento de marketing (INV1, PCH1, ...).</summary>
    public class Line : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string LineNum = "LineNum";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Quantity = "Quantity";
            public static readonly string Price = "Price";
            public static readonly string LineTotal = "LineTotal";
            public static readonly string StockSum = "StockSum";
            public static readonly string Currency = "Currency";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string CFOPCode = "CFOPCode";
            public static readonly string Usage = "Usage";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string OpenCreQty = "OpenCreQty";
            public static readonly string NumPerMsr = "NumPerMsr";
            public static readonly string UomCode = "UomCode";
            public static readonly string DocDate = "DocDate";
            public static readonly string Dscription = "Dscription";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50);
        private readonly TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, "Quantidade", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Price = new TableAdapterField(FieldsName.Price, "Preço", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_LineTotal = new TableAdapterField(FieldsName.LineTotal, "Total", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_StockSum = new TableAdapterField(FieldsName.StockSum, "Valor em estoque", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Currency = new TableAdapterField(FieldsName.Currency, "Moeda", 3);
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8);
        private readonly TableAdapterField m_CFOPCode = new TableAdapterField(FieldsName.CFOPCode, "CFOP", 6);
        private readonly TableAdapterField m_Usage = new TableAdapterField(FieldsName.Usage, "Utilização", DbType.Int32);
        private readonly TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, "Código de imposto", 8);
        private readonly TableAdapterField m_OpenCreQty = new TableAdapterField(FieldsName.OpenCreQty, "Quantidade em aberto", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_NumPerMsr = new TableAdapterField(FieldsName.NumPerMsr, "Itens por unidade", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_UomCode = new TableAdapterField(FieldsName.UomCode, "Unidade", 20);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, "Data de lançamento", DbType.DateTime);
        private readonly TableAdapterField m_Dscription = new TableAdapterField(FieldsName.Dscription, "Descrição do item", 200);

        public Line() : base("INV1", false) { }

        public Line(string companyDb, eDocumentObjectType type) : base(DocumentObjectType.GetTableNameSufix(type) + "1", false)
        {
            DBName = companyDb;
        }

        public int DocEntry => m_DocEntry.GetInt32();
        public int LineNum => m_LineNum.GetInt32();
        public string ItemCode => m_ItemCode.GetString();
        public string Dscription => m_Dscription.GetString();
        public decimal Quantity => m_Quantity.GetDecimal();
        public decimal Price => m_Price.GetDecimal();
        public decimal LineTotal => m_LineTotal.GetDecimal();
        public decimal StockSum => m_StockSum.GetDecimal();
        public string Currency => m_Currency.GetString();
        public string WhsCode => m_WhsCode.GetString();
        public string CFOPCode => m_CFOPCode.GetString();
        public int Usage => m_Usage.GetInt32();
        public string TaxCode => m_TaxCode.GetString();
        public decimal OpenCreQty => m_OpenCreQty.GetDecimal();
        public decimal NumPerMsr => m_NumPerMsr.GetDecimal();
        public string UomCode => m_UomCode.GetString();
    }

    /// <summary>Parcela de um documento de marketing (INV6, PCH6, ...).</summary>
    public class Installment : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string InstlmntID = "InstlmntID";
            public static readonly string DueDate = "DueDate";
            public static readonly string InsTotal = "InsTotal";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_InstlmntID = new TableAdapterField(FieldsName.InstlmntID, "Parcela", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, "Vencimento", DbType.DateTime);
        private readonly TableAdapterField m_InsTotal = new TableAdapterField(FieldsName.InsTotal, "Valor", DbType.Decimal, 19, 6);

        public Installment() : base("INV6", false) { }

        public int DocEntry => m_DocEntry.GetInt32();
        public int InstlmntID => m_InstlmntID.GetInt32();
        public DateTime DueDate => m_DueDate.GetDateTime();
        public decimal InsTotal => m_InsTotal.GetDecimal();
    }

    /// <summary>Imposto de uma linha de documento de marketing (INV4, PCH4, ...): base, alíquota e valor.</summary>
    public class DocumentTaxAmount : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string LineNum = "LineNum";
            public static readonly string StaCode = "StaCode";
            public static readonly string BaseSum = "BaseSum";
            public static readonly string TaxRate = "TaxRate";
            public static readonly string TaxSum = "TaxSum";
            public static readonly string U_Reducao1 = "U_Reducao1";
            public static readonly string U_Lucro = "U_Lucro";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_StaCode = new TableAdapterField(FieldsName.StaCode, "Imposto", 8) { Key = true };
        private readonly TableAdapterField m_BaseSum = new TableAdapterField(FieldsName.BaseSum, "Base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_TaxRate = new TableAdapterField(FieldsName.TaxRate, "Alíquota", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_TaxSum = new TableAdapterField(FieldsName.TaxSum, "Valor", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Reducao1 = new TableAdapterField(FieldsName.U_Reducao1, "Redução da base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Lucro = new TableAdapterField(FieldsName.U_Lucro, "Margem de lucro", DbType.Decimal, 19, 6);

        public DocumentTaxAmount() : base("INV4", false) { }

        public decimal BaseSum { get { return m_BaseSum.GetDecimal(); } set { m_BaseSum.Value = value; } }
        public decimal TaxRate { get { return m_TaxRate.GetDecimal(); } set { m_TaxRate.Value = value; } }
        public decimal TaxSum { get { return m_TaxSum.GetDecimal(); } set { m_TaxSum.Value = value; } }
        public decimal U_Reducao1 { get { return m_U_Reducao1.GetDecimal(); } set { m_U_Reducao1.Value = value; } }
        public decimal U_Lucro { get { return m_U_Lucro.GetDecimal(); } set { m_U_Lucro.Value = value; } }
    }
}
