/*
 * Models a marketing document as a header (Document) plus child tables named from the same type
 * suffix: lines, expenses, installments, tax amounts, line freight, withholding taxes and the tax
 * extension. A Document is built for a company database and type and given its DocEntry. Its Fill
 * methods then query each child table for that DocEntry and replace the matching property. Each
 * class maps its columns through TableAdapterField. Properties read and sometimes write those
 * fields, and enum-typed ones convert the stored text or numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI.B1.BatchNumbers;

namespace Obberel.DI.B1.Documents
{
    /// <summary>
    /// Cabeçalho de um documento de marketing do SAP Business One (O + sufixo do tipo: OINV, OPCH, ...), com as linhas
    /// (sufixo + 1) e as parcelas (sufixo + 6) lidas da tabela do mesmo tipo.
    /// </summary>
    public class Document : TableAdapter
    {
        /// <summary>
        /// Column-name constants. Children also uses DocEntry from here to find the filter column
        /// on the child type.
        /// </summary>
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
            public static readonly string DocDueDate = "DocDueDate";
            public static readonly string Project = "Project";
            public static readonly string JrnlMemo = "JrnlMemo";
            public static readonly string Comments = "Comments";
            public static readonly string PayToCode = "PayToCode";
            public static readonly string ShipToCode = "ShipToCode";
            public static readonly string NumAtCard = "NumAtCard";
            public static readonly string SlpCode = "SlpCode";
            public static readonly string VersionNum = "VersionNum";
            public static readonly string DocCur = "DocCur";
            public static readonly string DocRate = "DocRate";
            public static readonly string DocType = "DocType";
            public static readonly string NfeValue = "NfeValue";
            public static readonly string OwnerCode = "OwnerCode";
        }

        /// <summary>As descrições dos campos, como as telas de pesquisa as mostram.</summary>
        public struct Description
        {
            /// <summary>
            /// Shared caption: the DocDate field below takes its caption from here instead of a
            /// literal.
            /// </summary>
            public static readonly string DocDate = "Data de lançamento";
        }

        /// <summary>Tipo da nota fiscal de entrada (OPCH).</summary>
        public const eDocumentObjectType TypeDocPi = eDocumentObjectType.PurchaseInvoices;

        /// <summary>
        /// Single-column key: a header is identified by DocEntry alone, and the same value filters
        /// every child table in Children.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, "Número", DbType.Int32);
        /// <summary>
        /// Declared as text. The typed constructor writes the code as a string, and the ObjType
        /// property parses it back into the enum.
        /// </summary>
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, "Tipo", 20);
        private readonly TableAdapterField m_DocStatus = new TableAdapterField(FieldsName.DocStatus, "Situação", 1);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, Description.DocDate, DbType.DateTime);
        private readonly TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, "Data do documento", DbType.DateTime);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15);
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, "Nome do parceiro", 100);
        /// <summary>
        /// Decimal columns here are all declared with precision 19 and scale 6.
        /// </summary>
        private readonly TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, "Total", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, "Número da nota", DbType.Int32);
        private readonly TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, "Série", 3);
        private readonly TableAdapterField m_GroupNum = new TableAdapterField(FieldsName.GroupNum, "Condição de pagamento", DbType.Int16);
        private readonly TableAdapterField m_PeyMethod = new TableAdapterField(FieldsName.PeyMethod, "Forma de pagamento", 15);
        /// <summary>
        /// Integer column; the Model property casts it to eDocumentModelID.
        /// </summary>
        private readonly TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, "Modelo da nota", DbType.Int32);
        /// <summary>
        /// Column name in capitals, read only through its field; no property exposes it.
        /// </summary>
        private readonly TableAdapterField m_Canceled = new TableAdapterField(FieldsName.CANCELED, "Cancelado", 1);
        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, "Sequência", DbType.Int32);
        private readonly TableAdapterField m_SubStr = new TableAdapterField(FieldsName.SubStr, "Subsérie", 3);
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", DbType.Int32);
        private readonly TableAdapterField m_DocDueDate = new TableAdapterField(FieldsName.DocDueDate, "Data de vencimento", DbType.DateTime);
        private readonly TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, "Projeto", 20);
        private readonly TableAdapterField m_JrnlMemo = new TableAdapterField(FieldsName.JrnlMemo, "Observação do diário", 50);
        private readonly TableAdapterField m_Comments = new TableAdapterField(FieldsName.Comments, "Observações", 254);
        private readonly TableAdapterField m_PayToCode = new TableAdapterField(FieldsName.PayToCode, "Endereço de cobrança", 50);
        private readonly TableAdapterField m_ShipToCode = new TableAdapterField(FieldsName.ShipToCode, "Endereço de entrega", 50);
        private readonly TableAdapterField m_NumAtCard = new TableAdapterField(FieldsName.NumAtCard, "Referência do parceiro", 100);
        private readonly TableAdapterField m_SlpCode = new TableAdapterField(FieldsName.SlpCode, "Vendedor", DbType.Int32);
        private readonly TableAdapterField m_VersionNum = new TableAdapterField(FieldsName.VersionNum, "Versão do SAP", 11);
        private readonly TableAdapterField m_DocCur = new TableAdapterField(FieldsName.DocCur, "Moeda", 3);
        private readonly TableAdapterField m_DocRate = new TableAdapterField(FieldsName.DocRate, "Taxa de câmbio", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_NfeValue = new TableAdapterField(FieldsName.NfeValue, "Valor da NF-e", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_OwnerCode = new TableAdapterField(FieldsName.OwnerCode, "Titular do documento", DbType.Int32);

        /// <summary>
        /// Defaults to OINV, so a header built this way acts as an invoice and its children resolve
        /// to INV1, INV3, INV6 and INV12.
        /// </summary>
        public Document() : base("OINV", false) { }

        /// <summary>
        /// Builds the table name from the type: PurchaseInvoices (18) gives OPCH and stores ObjType
        /// "18", while DeliveryInvoice (-18) gives the same OPCH but stores "-18". For an unnamed
        /// type, GetTableNameSufix throws before the base constructor runs, so no adapter is built.
        /// </summary>
        public Document(string companyDb, eDocumentObjectType type) : base("O" + DocumentObjectType.GetTableNameSufix(type), false)
        {
            DBName = companyDb;
            m_ObjType.Value = DocumentObjectType.ToInt32(type).ToString();
        }

        /// <summary>
        /// Writable so a caller can point the header at a document. Children reads it as the filter
        /// value, so it must be set before any Fill call.
        /// </summary>
        public int DocEntry { get { return m_DocEntry.GetInt32(); } set { m_DocEntry.Value = value; } }
        public int DocNum => m_DocNum.GetInt32();
        public eDocumentObjectType ObjType => DocumentObjectType.ToDocumentObjectTypeEnum(m_ObjType.GetString());
        /// <summary>
        /// Only the exact text C counts as closed. Any other value, including an empty one, reads
        /// as Open.
        /// </summary>
        public eDocStatus DocStatus => m_DocStatus.GetString() == "C" ? eDocStatus.Closed : eDocStatus.Open;
        public DateTime DocDate { get { return m_DocDate.GetDateTime(); } set { m_DocDate.Value = value; } }
        public DateTime DocDueDate { get { return m_DocDueDate.GetDateTime(); } set { m_DocDueDate.Value = value; } }
        public DateTime TaxDate { get { return m_TaxDate.GetDateTime(); } set { m_TaxDate.Value = value; } }
        public string CardCode { get { return m_CardCode.GetString(); } set { m_CardCode.Value = value; } }
        public string CardName { get { return m_CardName.GetString(); } set { m_CardName.Value = value; } }
        public decimal DocTotal { get { return m_DocTotal.GetDecimal(); } set { m_DocTotal.Value = value; } }
        public int Serial { get { return m_Serial.GetInt32(); } set { m_Serial.Value = value; } }
        public string SeriesStr { get { return m_SeriesStr.GetString(); } set { m_SeriesStr.Value = value; } }
        /// <summary>
        /// Second name for SeriesStr; both read and write the same field.
        /// </summary>
        public string SerieStr { get { return SeriesStr; } set { SeriesStr = value; } }
        public int GroupNum { get { return m_GroupNum.GetInt32(); } set { m_GroupNum.Value = value; } }
        public string PeyMethod { get { return m_PeyMethod.GetString(); } set { m_PeyMethod.Value = value; } }
        /// <summary>
        /// Casts the stored integer to the enum without checking, so models with no name in
        /// eDocumentModelID still round-trip as their number.
        /// </summary>
        public eDocumentModelID Model { get { return (eDocumentModelID)m_Model.GetInt32(); } set { m_Model.Value = (int)value; } }
        public int SeqCode { get { return m_SeqCode.GetInt32(); } set { m_SeqCode.Value = value; } }
        public string SubStr => m_SubStr.GetString();
        public int BPLId { get { return m_BPLId.GetInt32(); } set { m_BPLId.Value = value; } }
        public string Project { get { return m_Project.GetString(); } set { m_Project.Value = value; } }
        public string JrnlMemo { get { return m_JrnlMemo.GetString(); } set { m_JrnlMemo.Value = value; } }
        public string Comments { get { return m_Comments.GetString(); } set { m_Comments.Value = value; } }
        public string PayToCode => m_PayToCode.GetString();
        public string ShipToCode => m_ShipToCode.GetString();
        public string NumAtCard => m_NumAtCard.GetString();
        public int SlpCode => m_SlpCode.GetInt32();
        public string VersionNum => m_VersionNum.GetString();

        /// <summary>
        /// Starts empty. FillLines replaces it with a new list rather than appending to it.
        /// </summary>
        public List<Line> Lines { get; private set; } = new List<Line>();

        /// <summary>
        /// Starts empty; FillInstallments replaces it on every call.
        /// </summary>
        public List<Installment> Installments { get; private set; } = new List<Installment>();

        /// <summary>
        /// Starts empty; FillExpenses replaces it on every call.
        /// </summary>
        public List<DocumentAdditionalExpenses> Expenses { get; private set; } = new List<DocumentAdditionalExpenses>();

        /// <summary>A extensão fiscal (sufixo + 12): transporte, incoterms e a nota referenciada.</summary>
        public DocumentTaxExtension TaxExtension { get; private set; } = new DocumentTaxExtension();

        /// <summary>
        /// Re-reads the suffix + 3 table on every call (PCH3 for OPCH) and replaces the list, even
        /// if it was already filled.
        /// </summary>
        public void FillExpenses()
        {
            Expenses = Children<DocumentAdditionalExpenses>("3");
        }

        /// <summary>
        /// Takes the first suffix + 12 row. When there is none, it substitutes a fresh empty
        /// extension, so TaxExtension is never null after this call.
        /// </summary>
        public void FillTaxExtension()
        {
            TaxExtension = Children<DocumentTaxExtension>("12").FirstOrDefault() ?? new DocumentTaxExtension();
        }

        /// <summary>Lê as linhas do documento; já lidas, só as lê de novo com reload.</summary>
        public void FillLines(bool reload = false)
        {
            // Caching rests on the count. If a read returned no lines, the list stays empty and
            // the next call queries again; with lines loaded, only reload = true reads them again.
            if (Lines.Count > 0 && !reload) return;
            Lines = Children<Line>("1");
        }

        public void FillInstallments()
        {
            // Always queries suffix + 6 again, with no caching as FillLines has.
            Installments = Children<Installment>("6");
        }

        /// <summary>
        /// Shared by all Fill methods. A new child takes its table name and database from this
        /// header and is queried for rows whose DocEntry equals this header's DocEntry.
        /// FillCollection then builds the typed list. T needs a parameterless constructor because
        /// the child is created with new T.
        /// </summary>
        private List<T> Children<T>(string tableSufix) where T : TableAdapter, new()
        {
            // Drops the first character of the header table and appends the suffix: OPCH with "1"
            // gives PCH1, and OINV with "12" gives INV12. The object initializer runs after T's
            // constructor, so it overwrites the default table name that T sets.
            var child = new T { TableName = TableName.Substring(1) + tableSufix, DBName = DBName };
            var query = new TableQuery(child, false);
            // Finds the filter column by the name DocEntry, so T must declare a field with that
            // column name for the lookup to find it.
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
            public static readonly string ObjType = "ObjType";
            public static readonly string TaxOnly = "TaxOnly";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string PriceBefDi = "PriceBefDi";
            public static readonly string CSTCode = "CSTCode";
            public static readonly string CSTfPIS = "CSTfPIS";
            public static readonly string Project = "Project";
            public static readonly string OcrCode = "OcrCode";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string BaseEntry = "BaseEntry";
            public static readonly string CodeBars = "CodeBars";
            public static readonly string SubCatNum = "SubCatNum";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string BaseLine = "BaseLine";
            public static readonly string BaseType = "BaseType";
            public static readonly string TargetType = "TargetType";
        }

        /// <summary>
        /// Composite key: DocEntry ties the line to its header, and LineNum identifies the line
        /// within the document.
        /// </summary>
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
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, "Tipo", 20);
        private readonly TableAdapterField m_TaxOnly = new TableAdapterField(FieldsName.TaxOnly, "Só imposto", 1);
        private readonly TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, "Conta contábil", 15);
        private readonly TableAdapterField m_PriceBefDi = new TableAdapterField(FieldsName.PriceBefDi, "Preço antes do desconto", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_CSTCode = new TableAdapterField(FieldsName.CSTCode, "CST do ICMS", 4);
        private readonly TableAdapterField m_CSTfPIS = new TableAdapterField(FieldsName.CSTfPIS, "CST do PIS", 4);
        private readonly TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, "Projeto", 20);
        /// <summary>
        /// Five cost-center columns, declared with the same width 8 as OcrCode, the key of OOCR in
        /// CenterCostsCode.
        /// </summary>
        private readonly TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, "Centro de custo", 8);
        private readonly TableAdapterField m_OcrCode2 = new TableAdapterField(FieldsName.OcrCode2, "Centro de custo 2", 8);
        private readonly TableAdapterField m_OcrCode3 = new TableAdapterField(FieldsName.OcrCode3, "Centro de custo 3", 8);
        private readonly TableAdapterField m_OcrCode4 = new TableAdapterField(FieldsName.OcrCode4, "Centro de custo 4", 8);
        private readonly TableAdapterField m_OcrCode5 = new TableAdapterField(FieldsName.OcrCode5, "Centro de custo 5", 8);
        private readonly TableAdapterField m_BaseEntry = new TableAdapterField(FieldsName.BaseEntry, "Documento base", DbType.Int32);
        private readonly TableAdapterField m_CodeBars = new TableAdapterField(FieldsName.CodeBars, "Código de barras", 254);
        private readonly TableAdapterField m_SubCatNum = new TableAdapterField(FieldsName.SubCatNum, "Nº do catálogo do parceiro", 50);
        /// <summary>
        /// VisOrder is separate from the LineNum key; both are kept as integers.
        /// </summary>
        private readonly TableAdapterField m_VisOrder = new TableAdapterField(FieldsName.VisOrder, "Ordem da linha", DbType.Int32);
        private readonly TableAdapterField m_BaseLine = new TableAdapterField(FieldsName.BaseLine, "Linha base", DbType.Int32);
        private readonly TableAdapterField m_BaseType = new TableAdapterField(FieldsName.BaseType, "Tipo do documento base", DbType.Int32);
        private readonly TableAdapterField m_TargetType = new TableAdapterField(FieldsName.TargetType, "Tipo do documento destino", DbType.Int32);

        /// <summary>
        /// Defaults to INV1. Document.Children overwrites TableName, so this default applies only
        /// to lines built directly with this constructor.
        /// </summary>
        public Line() : base("INV1", false) { }

        /// <summary>
        /// Appends 1 to the suffix without the O, so Order gives RDR1. It stores the type as text,
        /// as Document does.
        /// </summary>
        public Line(string companyDb, eDocumentObjectType type) : base(DocumentObjectType.GetTableNameSufix(type) + "1", false)
        {
            DBName = companyDb;
            m_ObjType.Value = DocumentObjectType.ToInt32(type).ToString();
        }

        public int DocEntry => m_DocEntry.GetInt32();
        public int LineNum => m_LineNum.GetInt32();
        public string ItemCode => m_ItemCode.GetString();
        public string Dscription { get { return m_Dscription.GetString(); } set { m_Dscription.Value = value; } }
        public decimal Quantity => m_Quantity.GetDecimal();
        public decimal Price => m_Price.GetDecimal();
        public decimal LineTotal { get { return m_LineTotal.GetDecimal(); } set { m_LineTotal.Value = value; } }
        public decimal StockSum => m_StockSum.GetDecimal();
        public string Currency => m_Currency.GetString();
        public string WhsCode => m_WhsCode.GetString();
        public string CFOPCode { get { return m_CFOPCode.GetString(); } set { m_CFOPCode.Value = value; } }
        public int Usage => m_Usage.GetInt32();
        public string TaxCode { get { return m_TaxCode.GetString(); } set { m_TaxCode.Value = value; } }
        public decimal OpenCreQty => m_OpenCreQty.GetDecimal();
        public decimal NumPerMsr => m_NumPerMsr.GetDecimal();
        public string UomCode => m_UomCode.GetString();
        /// <summary>
        /// Parsed from text the same way as Document.ObjType.
        /// </summary>
        public eDocumentObjectType ObjType => DocumentObjectType.ToDocumentObjectTypeEnum(m_ObjType.GetString());
        public string AcctCode { get { return m_AcctCode.GetString(); } set { m_AcctCode.Value = value; } }
        public decimal PriceBefDi => m_PriceBefDi.GetDecimal();
        public string CSTCode { get { return m_CSTCode.GetString(); } set { m_CSTCode.Value = value; } }
        public string CSTfPIS { get { return m_CSTfPIS.GetString(); } set { m_CSTfPIS.Value = value; } }
        public string Project { get { return m_Project.GetString(); } set { m_Project.Value = value; } }
        public string OcrCode { get { return m_OcrCode.GetString(); } set { m_OcrCode.Value = value; } }
        public string OcrCode2 { get { return m_OcrCode2.GetString(); } set { m_OcrCode2.Value = value; } }
        public string OcrCode3 { get { return m_OcrCode3.GetString(); } set { m_OcrCode3.Value = value; } }
        public string OcrCode4 { get { return m_OcrCode4.GetString(); } set { m_OcrCode4.Value = value; } }
        public string OcrCode5 { get { return m_OcrCode5.GetString(); } set { m_OcrCode5.Value = value; } }
        public string CodeBars => m_CodeBars.GetString();
        public string SubCatNum => m_SubCatNum.GetString();
        public int VisOrder => m_VisOrder.GetInt32();

        /// <summary>
        /// One-character text column converted to eYesNo by YesNoClass, as in Dimension.DimActive.
        /// </summary>
        public eYesNo TaxOnly => YesNoClass.ToYesNo(m_TaxOnly.GetString());

        /// <summary>Os lotes e os números de série que a linha movimenta.</summary>
        public List<BatchNumber> BatchNumbes { get; set; } = new List<BatchNumber>();
        /// <summary>
        /// None of Document's Fill methods touches these lists. They start empty and have public
        /// setters.
        /// </summary>
        public List<SerialNumber> SerialNumbers { get; set; } = new List<SerialNumber>();

        /// <summary>Os impostos retidos da linha (tabela sufixo + 5).</summary>
        public List<WithholdingTax> WithholdingTaxes { get; set; } = new List<WithholdingTax>();
    }

    /// <summary>Imposto retido na fonte de um documento de marketing (INV5, PCH5, ...): código, base e valor retido.</summary>
    public class WithholdingTax : TableAdapter
    {
        /// <summary>
        /// Maps to the column AbsEntry, not DocEntry; together with WTCode it forms the key.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField("AbsEntry", "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_WTCode = new TableAdapterField("WTCode", "Código do imposto retido", 4) { Key = true };
        private readonly TableAdapterField m_TaxbleAmnt = new TableAdapterField("TaxbleAmnt", "Base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_WTAmnt = new TableAdapterField("WTAmnt", "Valor retido", DbType.Decimal, 19, 6);

        /// <summary>
        /// Only a parameterless constructor with INV5 exists, so rows of another document type need
        /// their TableName changed first.
        /// </summary>
        public WithholdingTax() : base("INV5", false) { }

        public string WTCode { get { return m_WTCode.GetString(); } set { m_WTCode.Value = value; } }
        public decimal TaxbleAmnt { get { return m_TaxbleAmnt.GetDecimal(); } set { m_TaxbleAmnt.Value = value; } }
        public decimal WTAmnt { get { return m_WTAmnt.GetDecimal(); } set { m_WTAmnt.Value = value; } }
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

        /// <summary>
        /// Key is the document plus the installment number, so one document has one row per
        /// installment.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_InstlmntID = new TableAdapterField(FieldsName.InstlmntID, "Parcela", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, "Vencimento", DbType.DateTime);
        private readonly TableAdapterField m_InsTotal = new TableAdapterField(FieldsName.InsTotal, "Valor", DbType.Decimal, 19, 6);

        /// <summary>
        /// Defaults to INV6; FillInstallments replaces the table name with the header's suffix + 6.
        /// </summary>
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

        /// <summary>
        /// Three-part key of document, line and tax code, so a line has one row per tax code.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_StaCode = new TableAdapterField(FieldsName.StaCode, "Imposto", 8) { Key = true };
        private readonly TableAdapterField m_BaseSum = new TableAdapterField(FieldsName.BaseSum, "Base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_TaxRate = new TableAdapterField(FieldsName.TaxRate, "Alíquota", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_TaxSum = new TableAdapterField(FieldsName.TaxSum, "Valor", DbType.Decimal, 19, 6);
        /// <summary>
        /// Columns starting with U_ are user-defined fields in SAP Business One; here they are read
        /// and written like the standard ones.
        /// </summary>
        private readonly TableAdapterField m_U_Reducao1 = new TableAdapterField(FieldsName.U_Reducao1, "Redução da base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Lucro = new TableAdapterField(FieldsName.U_Lucro, "Margem de lucro", DbType.Decimal, 19, 6);

        /// <summary>
        /// Only the INV4 default exists, so reading another type's tax amounts needs TableName
        /// changed first.
        /// </summary>
        public DocumentTaxAmount() : base("INV4", false) { }

        public decimal BaseSum { get { return m_BaseSum.GetDecimal(); } set { m_BaseSum.Value = value; } }
        public decimal TaxRate { get { return m_TaxRate.GetDecimal(); } set { m_TaxRate.Value = value; } }
        public decimal TaxSum { get { return m_TaxSum.GetDecimal(); } set { m_TaxSum.Value = value; } }
        public decimal U_Reducao1 { get { return m_U_Reducao1.GetDecimal(); } set { m_U_Reducao1.Value = value; } }
        public decimal U_Lucro { get { return m_U_Lucro.GetDecimal(); } set { m_U_Lucro.Value = value; } }
    }

    /// <summary>Despesa adicional do cabeçalho de um documento de marketing (INV3, PCH3, ...).</summary>
    public class DocumentAdditionalExpenses : TableAdapter
    {
        /// <summary>
        /// Key is the document plus the expense code, so a header has one row per expense.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField("DocEntry", "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_ExpnsCode = new TableAdapterField("ExpnsCode", "Despesa", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_TaxCode = new TableAdapterField("TaxCode", "Código de imposto", 8);
        private readonly TableAdapterField m_LineTotal = new TableAdapterField("LineTotal", "Total", DbType.Decimal, 19, 6);

        public DocumentAdditionalExpenses() : base("INV3", false) { }

        /// <summary>
        /// Suffix + 3 table for the given type, such as PCH3. Unlike Line, it stores no ObjType,
        /// because this class has no such field.
        /// </summary>
        public DocumentAdditionalExpenses(string companyDb, eDocumentObjectType type) : base(DocumentObjectType.GetTableNameSufix(type) + "3", false)
        {
            DBName = companyDb;
        }

        public int DocEntry { get { return m_DocEntry.GetInt32(); } set { m_DocEntry.Value = value; } }
        public int ExpnsCode { get { return m_ExpnsCode.GetInt32(); } set { m_ExpnsCode.Value = value; } }
        public string TaxCode { get { return m_TaxCode.GetString(); } set { m_TaxCode.Value = value; } }
        public decimal LineTotal { get { return m_LineTotal.GetDecimal(); } set { m_LineTotal.Value = value; } }
    }

    /// <summary>Despesa adicional de uma linha de um documento de marketing (INV13, PCH13, ...).</summary>
    public class LineFreightRow : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string LineNum = "LineNum";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, "Linha", DbType.Int32) { Key = true };
        /// <summary>
        /// Third key column with no FieldsName entry. With DocEntry and LineNum, it gives one row
        /// per expense per line.
        /// </summary>
        private readonly TableAdapterField m_ExpnsCode = new TableAdapterField("ExpnsCode", "Despesa", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_LineTotal = new TableAdapterField("LineTotal", "Total", DbType.Decimal, 19, 6);

        public LineFreightRow() : base("INV13", false) { }

        /// <summary>
        /// Suffix + 13 table for the given type, such as RDR13 for Order.
        /// </summary>
        public LineFreightRow(string companyDb, eDocumentObjectType type) : base(DocumentObjectType.GetTableNameSufix(type) + "13", false)
        {
            DBName = companyDb;
        }

        public int ExpnsCode => m_ExpnsCode.GetInt32();
        public decimal LineTotal => m_LineTotal.GetDecimal();
    }

    /// <summary>Situação do documento (DocStatus): aberto (O) ou fechado (C).</summary>
    public enum eDocStatus
    {
        /// <summary>
        /// Backed by character codes, so the underlying values are 79 and 67. Document.DocStatus
        /// compares the stored text instead of casting it to this enum.
        /// </summary>
        Open = 'O',
        Closed = 'C'
    }

    /// <summary>Número de série de um item movimentado por uma linha de documento.</summary>
    public class SerialNumber
    {
        /// <summary>
        /// Plain class, not a TableAdapter, so it maps to no table.
        /// </summary>
        public int SystemSerialNumber { get; set; }
    }

    /// <summary>Extensão fiscal de um documento de marketing (INV12, PCH12, ...): transporte, incoterms, a nota referenciada e os endereços de cobrança (B) e de entrega (S).</summary>
    public class DocumentTaxExtension : TableAdapter
    {
        /// <summary>
        /// Only some columns have constants here; the other fields below name their columns with
        /// literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CountryB = "CountryB";
            public static readonly string CountryS = "CountryS";
            public static readonly string CityB = "CityB";
            public static readonly string AddrTypeB = "AddrTypeB";
            public static readonly string AddrTypeS = "AddrTypeS";
            public static readonly string StreetB = "StreetB";
            public static readonly string StreetS = "StreetS";
            public static readonly string StreetNoB = "StreetNoB";
            public static readonly string StreetNoS = "StreetNoS";
            public static readonly string BlockB = "BlockB";
            public static readonly string BlockS = "BlockS";
            public static readonly string BuildingB = "BuildingB";
            public static readonly string BuildingS = "BuildingS";
            public static readonly string TaxId5 = "TaxId5";
            public static readonly string TaxId0 = "TaxId0";
            public static readonly string TaxId4 = "TaxId4";
            public static readonly string State = "State";
        }

        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, "Documento", DbType.Int32) { Key = true };
        /// <summary>
        /// Columns come in pairs: the B suffix is the billing (cobrança) address and the S suffix
        /// the shipping (entrega) one, as their captions show.
        /// </summary>
        private readonly TableAdapterField m_CountryB = new TableAdapterField(FieldsName.CountryB, "País de cobrança", 3);
        private readonly TableAdapterField m_CountryS = new TableAdapterField(FieldsName.CountryS, "País de entrega", 3);
        private readonly TableAdapterField m_CityB = new TableAdapterField(FieldsName.CityB, "Cidade de cobrança", 100);
        private readonly TableAdapterField m_AddrTypeB = new TableAdapterField(FieldsName.AddrTypeB, "Tipo de logradouro de cobrança", 100);
        private readonly TableAdapterField m_AddrTypeS = new TableAdapterField(FieldsName.AddrTypeS, "Tipo de logradouro de entrega", 100);
        private readonly TableAdapterField m_StreetB = new TableAdapterField(FieldsName.StreetB, "Rua de cobrança", 100);
        private readonly TableAdapterField m_StreetS = new TableAdapterField(FieldsName.StreetS, "Rua de entrega", 100);
        private readonly TableAdapterField m_StreetNoB = new TableAdapterField(FieldsName.StreetNoB, "Número de cobrança", 100);
        private readonly TableAdapterField m_StreetNoS = new TableAdapterField(FieldsName.StreetNoS, "Número de entrega", 100);
        private readonly TableAdapterField m_BlockB = new TableAdapterField(FieldsName.BlockB, "Bairro de cobrança", 100);
        private readonly TableAdapterField m_BlockS = new TableAdapterField(FieldsName.BlockS, "Bairro de entrega", 100);
        private readonly TableAdapterField m_BuildingB = new TableAdapterField(FieldsName.BuildingB, "Complemento de cobrança", 100);
        private readonly TableAdapterField m_BuildingS = new TableAdapterField(FieldsName.BuildingS, "Complemento de entrega", 100);
        private readonly TableAdapterField m_TaxId5 = new TableAdapterField(FieldsName.TaxId5, "Identificação fiscal no exterior (NIF)", 32);
        /// <summary>
        /// The TaxId columns differ only by number; the captions tell which holds the CNPJ, CPF,
        /// NIF, state, municipal or SUFRAMA registration.
        /// </summary>
        private readonly TableAdapterField m_TaxId0 = new TableAdapterField(FieldsName.TaxId0, "CNPJ", 32);
        private readonly TableAdapterField m_TaxId4 = new TableAdapterField(FieldsName.TaxId4, "CPF", 32);
        /// <summary>
        /// Has a field but no property, so this class offers no way to read it.
        /// </summary>
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, "UF", 3);
        private readonly TableAdapterField m_NfRef = new TableAdapterField("NfRef", "Nota referenciada", 100);
        private readonly TableAdapterField m_Incoterms = new TableAdapterField("Incoterms", "Incoterms", 6);
        private readonly TableAdapterField m_Vehicle = new TableAdapterField("Vehicle", "Veículo", 20);
        private readonly TableAdapterField m_VidState = new TableAdapterField("VidState", "UF do veículo", 3);
        private readonly TableAdapterField m_Carrier = new TableAdapterField("Carrier", "Transportadora", 15);
        private readonly TableAdapterField m_PackDesc = new TableAdapterField("PackDesc", "Embalagem", 50);
        private readonly TableAdapterField m_TaxId1 = new TableAdapterField("TaxId1", "Inscrição estadual", 32);
        private readonly TableAdapterField m_TaxId3 = new TableAdapterField("TaxId3", "Inscrição municipal", 32);
        private readonly TableAdapterField m_TaxId8 = new TableAdapterField("TaxId8", "Inscrição SUFRAMA", 32);
        private readonly TableAdapterField m_CountyB = new TableAdapterField("CountyB", "Município de cobrança", DbType.Int32);
        private readonly TableAdapterField m_CountyS = new TableAdapterField("CountyS", "Município de entrega", 100);
        private readonly TableAdapterField m_ZipCodeB = new TableAdapterField("ZipCodeB", "CEP de cobrança", 20);
        private readonly TableAdapterField m_ZipCodeS = new TableAdapterField("ZipCodeS", "CEP de entrega", 20);

        /// <summary>
        /// Defaults to INV12; FillTaxExtension replaces TableName with the header's suffix + 12.
        /// </summary>
        public DocumentTaxExtension() : base("INV12", false) { }

        /// <summary>
        /// Suffix + 12 table for the given type, such as RIN12 for CreditNotes.
        /// </summary>
        public DocumentTaxExtension(string companyDb, eDocumentObjectType type) : base(DocumentObjectType.GetTableNameSufix(type) + "12", false)
        {
            DBName = companyDb;
        }

        public string NfRef => m_NfRef.GetString();
        public string Incoterms => m_Incoterms.GetString();
        public string Vehicle => m_Vehicle.GetString();
        public string VidState => m_VidState.GetString();
        public string Carrier => m_Carrier.GetString();
        public string PackDesc => m_PackDesc.GetString();
        public string TaxId0 => m_TaxId0.GetString();
        public string TaxId1 => m_TaxId1.GetString();
        public string TaxId3 => m_TaxId3.GetString();
        public string TaxId4 => m_TaxId4.GetString();
        public string TaxId5 => m_TaxId5.GetString();
        public string TaxId8 => m_TaxId8.GetString();
        public string CountyB => m_CountyB.GetString();
        public string CountyS => m_CountyS.GetString();
        public string AddrTypeB => m_AddrTypeB.GetString();
        public string AddrTypeS => m_AddrTypeS.GetString();
        public string StreetB => m_StreetB.GetString();
        public string StreetS => m_StreetS.GetString();
        public string StreetNoB => m_StreetNoB.GetString();
        public string StreetNoS => m_StreetNoS.GetString();
        public string BuildingB => m_BuildingB.GetString();
        public string BuildingS => m_BuildingS.GetString();
        public string BlockB => m_BlockB.GetString();
        public string BlockS => m_BlockS.GetString();
        public string ZipCodeB => m_ZipCodeB.GetString();
        public string ZipCodeS => m_ZipCodeS.GetString();
    }
}
