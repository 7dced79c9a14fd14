/*
 * Maps the item master and four lookups tied to it: the item per warehouse, fuel product codes,
 * item prices per list and service codes. Each adapter follows the same pattern: a FieldsName
 * struct, one TableAdapterField per column with Key = true on the key columns, and a base
 * constructor naming the table. ItemWareHouse and ItemPrice have two key columns each, so one
 * instance stands for one item in one warehouse or in one list. Item keeps NCMCode and ISvcCode as
 * integers that point at rows of other adapters rather than holding the codes themselves, and
 * almost all properties only read.
 */
using System.Data;

namespace Obberel.DI.B1.Itens
{
    /// <summary>Item do SAP Business One (tabela OITM), pelo código.</summary>
    public class Item : TableAdapter
    {
        /// <summary>
        /// Public column names, so filters elsewhere can name OITM columns with the same strings.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string SalUnitMsr = "SalUnitMsr";
            public static readonly string DfltWH = "DfltWH";
            public static readonly string InvntItem = "InvntItem";
            public static readonly string ProductSrc = "ProductSrc";
            public static readonly string NCMCode = "NCMCode";
            public static readonly string MatType = "MatType";
            public static readonly string SWeight1 = "SWeight1";
            public static readonly string CardCode = "CardCode";
            public static readonly string NumInSale = "NumInSale";
            public static readonly string CodeBars = "CodeBars";
            public static readonly string InvntryUom = "InvntryUom";
            public static readonly string AvgPrice = "AvgPrice";
            public static readonly string ISvcCode = "ISvcCode";
        }

        /// <summary>
        /// ItemCode, width 50, is the only key, so one instance is one item; the same width is used
        /// for item codes in ITM1, OITW, OITT and ITT1 here.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Código", 50) { Key = true };
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, "Descrição", 200);
        private readonly TableAdapterField m_SalUnitMsr = new TableAdapterField(FieldsName.SalUnitMsr, "Unidade de venda", 100);
        private readonly TableAdapterField m_DfltWH = new TableAdapterField(FieldsName.DfltWH, "Depósito padrão", 8);
        /// <summary>
        /// InvntItem is kept as one-character text and exposed as a plain string, not an enum.
        /// </summary>
        private readonly TableAdapterField m_InvntItem = new TableAdapterField(FieldsName.InvntItem, "Item de estoque", 1);
        private readonly TableAdapterField m_ProductSrc = new TableAdapterField(FieldsName.ProductSrc, "Origem", DbType.Int32);
        private readonly TableAdapterField m_NCMCode = new TableAdapterField(FieldsName.NCMCode, "NCM", DbType.Int32);
        private readonly TableAdapterField m_MatType = new TableAdapterField(FieldsName.MatType, "Tipo de material", DbType.Int32);
        private readonly TableAdapterField m_SWeight1 = new TableAdapterField(FieldsName.SWeight1, "Peso", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Fornecedor preferencial", 15);
        private readonly TableAdapterField m_NumInSale = new TableAdapterField(FieldsName.NumInSale, "Itens por unidade de venda", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_CodeBars = new TableAdapterField(FieldsName.CodeBars, "Código de barras", 254);
        private readonly TableAdapterField m_InvntryUom = new TableAdapterField(FieldsName.InvntryUom, "Unidade de estoque", 100);
        private readonly TableAdapterField m_AvgPrice = new TableAdapterField(FieldsName.AvgPrice, "Preço médio", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_ISvcCode = new TableAdapterField(FieldsName.ISvcCode, "Código de serviço", DbType.Int32);

        public Item() : base("OITM", false) { }

        public Item(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// ItemCode and CardCode are the only writable properties; setting ItemCode fills the key
        /// field's Value.
        /// </summary>
        public string ItemCode { get { return m_ItemCode.GetString(); } set { m_ItemCode.Value = value; } }
        public string ItemName => m_ItemName.GetString();
        public string SalUnitMsr => m_SalUnitMsr.GetString();
        public string DfltWH => m_DfltWH.GetString();
        public string InvntItem => m_InvntItem.GetString();
        public int ProductSrc => m_ProductSrc.GetInt32();
        public decimal NumInSale => m_NumInSale.GetDecimal();
        /// <summary>
        /// Returns the ONCM AbsEntry, not the NCM code; assign it to NCMCode.AbsEntry to read the
        /// code text.
        /// </summary>
        public int NCMCode => m_NCMCode.GetInt32();
        /// <summary>
        /// Converts the integer to its text, so 1 becomes "1" and zero becomes "0", never an empty
        /// string.
        /// </summary>
        public string MatType => m_MatType.GetInt32().ToString();
        public decimal SWeight1 => m_SWeight1.GetDecimal();
        public string CardCode { get { return m_CardCode.GetString(); } set { m_CardCode.Value = value; } }
        public string CodeBars => m_CodeBars.GetString();
        public string InvntryUom => m_InvntryUom.GetString();
        public decimal AvgPrice => m_AvgPrice.GetDecimal();
        public int ISvcCode => m_ISvcCode.GetInt32();
    }

    /// <summary>O item num depósito do SAP Business One (tabela OITW), com o seu custo médio.</summary>
    public class ItemWareHouse : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ItemCode = "ItemCode";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string AvgPrice = "AvgPrice";
        }

        /// <summary>
        /// ItemCode and WhsCode together form the key, so each warehouse of an item is its own row
        /// with its own AvgPrice, apart from the item-wide Item.AvgPrice.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50) { Key = true };
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8) { Key = true };
        private readonly TableAdapterField m_AvgPrice = new TableAdapterField(FieldsName.AvgPrice, "Preço médio", DbType.Decimal, 19, 6);

        public ItemWareHouse() : base("OITW", false) { }

        public ItemWareHouse(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// The key columns have no properties here; only the warehouse cost is readable.
        /// </summary>
        public decimal AvgPrice => m_AvgPrice.GetDecimal();
    }
}

namespace Obberel.DI.B1.Itens
{
    /// <summary>Código de produto da ANP (combustíveis) da localização Brasil do SAP Business One (tabela OBFI).</summary>
    public class BrazilFuelIndexer : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string Descr = "Descr";
        }

        /// <summary>
        /// The ANP code text is itself the key, width 20, with no separate numeric id.
        /// </summary>
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código ANP", 20) { Key = true };
        private readonly TableAdapterField m_Descr = new TableAdapterField(FieldsName.Descr, "Descrição", 254);

        public BrazilFuelIndexer() : base("OBFI", false) { }

        public BrazilFuelIndexer(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code => m_Code.GetString();
        public string Descr => m_Descr.GetString();
    }
}

namespace Obberel.DI.B1.Itens
{
    /// <summary>Preço do item numa lista de preços do SAP Business One (tabela ITM1), pela chave item e lista.</summary>
    public class ItemPrice : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ItemCode = "ItemCode";
            public static readonly string PriceList = "PriceList";
            public static readonly string Price = "Price";
        }

        /// <summary>
        /// Item and price list together form the key, so one instance holds one price; PriceList is
        /// the integer number of the list.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50) { Key = true };
        private readonly TableAdapterField m_PriceList = new TableAdapterField(FieldsName.PriceList, "Lista de preços", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Price = new TableAdapterField(FieldsName.Price, "Preço", DbType.Decimal, 19, 6);

        public ItemPrice() : base("ITM1", false) { }

        public ItemPrice(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Price is read as a decimal; no currency column is mapped.
        /// </summary>
        public decimal Price => m_Price.GetDecimal();
    }
}

namespace Obberel.DI.B1.Itens
{
    /// <summary>Código de serviço da localização Brasil do SAP Business One (tabela OSCD), pela chave que o item guarda (ISvcCode).</summary>
    public class ServiceCodeTable : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsEntry = "AbsEntry";
            public static readonly string ServiceCD = "ServiceCD";
        }

        /// <summary>
        /// Keyed by the integer AbsEntry that Item.ISvcCode stores, while ServiceCD holds the
        /// 20-character code text.
        /// </summary>
        private readonly TableAdapterField m_AbsEntry = new TableAdapterField(FieldsName.AbsEntry, "Chave", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_ServiceCD = new TableAdapterField(FieldsName.ServiceCD, "Código do serviço", 20);

        /// <summary>
        /// Unlike the other adapters in this file, there is no company-database overload, so this
        /// class never sets DBName.
        /// </summary>
        public ServiceCodeTable() : base("OSCD", false) { }

        public int AbsEntry => m_AbsEntry.GetInt32();
        public string ServiceCD => m_ServiceCD.GetString();
    }
}
