/*
 * Maps a bill of materials header and its component rows, and loads the rows on its own. When a
 * ProductTree is read, its OnAfterSelect handler queries ITT1 for the rows whose Father equals the
 * header's Code and assigns the result to Lines. Lines therefore reflects the last read, not rows
 * added by hand. The line adapter has a two-column key, parent item and line number, with writable
 * properties for all its columns.
 */
using System.Collections.Generic;
using System.Data;

namespace Obberel.DI.B1.ProductTrees
{
    /// <summary>Tipo da estrutura do item (OITT.TreeType).</summary>
    public enum ItemTreeType
    {
        /// <summary>
        /// Values are the stored characters; the getter below also returns None for an empty
        /// column.
        /// </summary>
        Assembly = 'A',
        Sales = 'S',
        Production = 'P',
        Template = 'T',
        None = 'N'
    }

    /// <summary>Estrutura de produto do SAP Business One (tabela OITT), com os componentes (ITT1) lidos junto com ela.</summary>
    public class ProductTree : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string TreeType = "TreeType";
            public static readonly string Quantity = "Qauntity";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Item", 50) { Key = true };
        private readonly TableAdapterField m_TreeType = new TableAdapterField(FieldsName.TreeType, "Tipo", 1);
        private readonly TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, "Quantidade", DbType.Decimal, 19, 6);

        public ProductTree() : base("OITT", false)
        {
            // Registered in the default constructor, which the company-database overload also
            // runs, so every ProductTree reloads its lines after each select.
            OnAfterSelect += (sender, e) => Lines = GetLines();
        }

        public ProductTree(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code { get { return m_Code.GetString(); } set { m_Code.Value = value; } }

        public ItemTreeType TreeType
        {
            // An empty or null column gives None; otherwise the first character is cast, so "P"
            // gives Production.
            get { return string.IsNullOrEmpty(m_TreeType.GetString()) ? ItemTreeType.None : (ItemTreeType)m_TreeType.GetString()[0]; }
            // Writes the enum's character as a one-letter string, so Sales becomes "S".
            set { m_TreeType.Value = ((char)value).ToString(); }
        }

        public decimal Quantity { get { return m_Quantity.GetDecimal(); } set { m_Quantity.Value = value; } }

        /// <summary>
        /// Starts as an empty list, so it is not null before the first read.
        /// </summary>
        public List<ProductTreeLine> Lines { get; set; } = new List<ProductTreeLine>();

        private List<ProductTreeLine> GetLines()
        {
            // The line adapter takes the header's DBName so the components come from the same
            // company database.
            var line = new ProductTreeLine { DBName = DBName };
            var query = new TableQuery(line, false);
            // Filters on Father with the current Code, which after a select is the header just
            // read.
            query.Where.Add(new QueryParam(line.Collumns[ProductTreeLine.FieldsName.Father], Code));
            return line.FillCollection<ProductTreeLine>(query);
        }
    }

    /// <summary>Componente de uma estrutura de produto (tabela ITT1).</summary>
    public class ProductTreeLine : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Father = "Father";
            public static readonly string ChildNum = "ChildNum";
            public static readonly string Code = "Code";
            public static readonly string Quantity = "Quantity";
            public static readonly string Warehouse = "Warehouse";
        }

        /// <summary>
        /// Father and ChildNum are the key, so a component row is identified by its parent item and
        /// line number.
        /// </summary>
        private readonly TableAdapterField m_Father = new TableAdapterField(FieldsName.Father, "Item pai", 50) { Key = true };
        private readonly TableAdapterField m_ChildNum = new TableAdapterField(FieldsName.ChildNum, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Componente", 50);
        private readonly TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, "Quantidade", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_Warehouse = new TableAdapterField(FieldsName.Warehouse, "Depósito", 8);

        public ProductTreeLine() : base("ITT1", false) { }

        public string Father { get { return m_Father.GetString(); } set { m_Father.Value = value; } }
        public int ChildNum { get { return m_ChildNum.GetInt32(); } set { m_ChildNum.Value = value; } }
        public string Code { get { return m_Code.GetString(); } set { m_Code.Value = value; } }
        public decimal Quantity { get { return m_Quantity.GetDecimal(); } set { m_Quantity.Value = value; } }
        public string Warehouse { get { return m_Warehouse.GetString(); } set { m_Warehouse.Value = value; } }
    }
}
