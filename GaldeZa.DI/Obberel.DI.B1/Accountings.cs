/*
 * Maps three SAP Business One tables to TableAdapter subclasses: journal entry headers, journal
 * entry lines and asset classes. Each class passes its table name to the base constructor and
 * keeps one readonly TableAdapterField per column. Typed properties read those fields, and on
 * journal lines they also write them. Column names are kept once in a nested FieldsName struct, so
 * query filters such as those built by B1Helper.GetAll use the same strings as the field
 * definitions. The optional companyDb constructor sets DBName, the same value B1Helper assigns in
 * its object initializers.
 */
using System;

namespace Obberel.DI.B1.Accountings
{
    /// <summary>Cabeçalho de lançamento contábil do SAP Business One (tabela OJDT).</summary>
    public class JournalEntries : TableAdapter
    {
        /// <summary>
        /// Column names as public strings. The field definitions below and any query filters take
        /// their names from here, so renaming a column is done in one place.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string TransId = "TransId";
            public static readonly string TransType = "TransType";
            public static readonly string RefDate = "RefDate";
        }

        /// <summary>
        /// TransId is the only field flagged Key, so B1Helper.GetByKey, which fills the first key
        /// field, finds a header by transaction number alone.
        /// </summary>
        private readonly TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, "Lançamento", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, "Tipo de transação", 20);
        private readonly TableAdapterField m_RefDate = new TableAdapterField(FieldsName.RefDate, "Data de lançamento", System.Data.DbType.DateTime);

        /// <summary>
        /// Passes the table name OJDT and false to the base constructor. The parameterless form is
        /// the one that generic helpers constrained to new() call.
        /// </summary>
        public JournalEntries() : base("OJDT", false) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and fields are set up
        /// before DBName is assigned.
        /// </summary>
        public JournalEntries(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Header properties have no setters, so callers cannot change these columns through this
        /// class.
        /// </summary>
        public int TransId => m_TransId.GetInt32();
        public string TransType => m_TransType.GetString();
        public DateTime RefDate => m_RefDate.GetDateTime();
    }

    /// <summary>Linha de lançamento contábil do SAP Business One (tabela JDT1).</summary>
    public class JournalEntryLine : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string TransId = "TransId";
            public static readonly string Line_ID = "Line_ID";
            public static readonly string Account = "Account";
            public static readonly string ShortName = "ShortName";
            public static readonly string ContraAct = "ContraAct";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string RefDate = "RefDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string Debit = "Debit";
            public static readonly string Credit = "Credit";
            public static readonly string BalDueDeb = "BalDueDeb";
            public static readonly string BalDueCred = "BalDueCred";
            public static readonly string TransType = "TransType";
            public static readonly string LineType = "LineType";
            public static readonly string Closed = "Closed";
            public static readonly string SourceLine = "SourceLine";
            public static readonly string BPLId = "BPLId";
        }

        /// <summary>
        /// TransId and Line_ID are both Key fields, so a line is identified by entry and line
        /// number together. B1Helper.GetByKey fills only the first key field, so to reach a single
        /// line, pass both columns as GetAll filters.
        /// </summary>
        private readonly TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, "Lançamento", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Line_ID = new TableAdapterField(FieldsName.Line_ID, "Linha", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, "Conta", 15);
        private readonly TableAdapterField m_ShortName = new TableAdapterField(FieldsName.ShortName, "Conta/PN", 15);
        private readonly TableAdapterField m_ContraAct = new TableAdapterField(FieldsName.ContraAct, "Contrapartida", 15);
        private readonly TableAdapterField m_LineMemo = new TableAdapterField(FieldsName.LineMemo, "Observação", 50);
        private readonly TableAdapterField m_RefDate = new TableAdapterField(FieldsName.RefDate, "Data de lançamento", System.Data.DbType.DateTime);
        private readonly TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, "Vencimento", System.Data.DbType.DateTime);
        private readonly TableAdapterField m_Debit = new TableAdapterField(FieldsName.Debit, "Débito", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_Credit = new TableAdapterField(FieldsName.Credit, "Crédito", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_BalDueDeb = new TableAdapterField(FieldsName.BalDueDeb, "Saldo a débito", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_BalDueCred = new TableAdapterField(FieldsName.BalDueCred, "Saldo a crédito", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, "Tipo de transação", 20);
        private readonly TableAdapterField m_LineType = new TableAdapterField(FieldsName.LineType, "Tipo de linha", System.Data.DbType.Int32);
        /// <summary>
        /// Closed is kept as a raw one-character string. Unlike the yes/no columns of
        /// Administration, it is not converted to eYesNo.
        /// </summary>
        private readonly TableAdapterField m_Closed = new TableAdapterField(FieldsName.Closed, "Fechada", 1);
        private readonly TableAdapterField m_SourceLine = new TableAdapterField(FieldsName.SourceLine, "Linha de origem", System.Data.DbType.Int32);
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", System.Data.DbType.Int32);

        /// <summary>
        /// Same pattern as JournalEntries, with table JDT1.
        /// </summary>
        public JournalEntryLine() : base("JDT1", false) { }

        public JournalEntryLine(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Each getter goes through the typed accessor of its field, and each setter assigns the
        /// field's Value as given. This class does no conversion or length check before storing.
        /// </summary>
        public int TransId { get => m_TransId.GetInt32(); set => m_TransId.Value = value; }
        public int Line_ID { get => m_Line_ID.GetInt32(); set => m_Line_ID.Value = value; }
        public string Account { get => m_Account.GetString(); set => m_Account.Value = value; }
        public string ShortName { get => m_ShortName.GetString(); set => m_ShortName.Value = value; }
        public string ContraAct { get => m_ContraAct.GetString(); set => m_ContraAct.Value = value; }
        public string LineMemo { get => m_LineMemo.GetString(); set => m_LineMemo.Value = value; }
        public DateTime RefDate { get => m_RefDate.GetDateTime(); set => m_RefDate.Value = value; }
        public DateTime DueDate { get => m_DueDate.GetDateTime(); set => m_DueDate.Value = value; }
        public decimal Debit { get => m_Debit.GetDecimal(); set => m_Debit.Value = value; }
        public decimal Credit { get => m_Credit.GetDecimal(); set => m_Credit.Value = value; }
        public decimal BalDueDeb { get => m_BalDueDeb.GetDecimal(); set => m_BalDueDeb.Value = value; }
        public decimal BalDueCred { get => m_BalDueCred.GetDecimal(); set => m_BalDueCred.Value = value; }
        public string TransType { get => m_TransType.GetString(); set => m_TransType.Value = value; }
        public int LineType { get => m_LineType.GetInt32(); set => m_LineType.Value = value; }
        public string Closed { get => m_Closed.GetString(); set => m_Closed.Value = value; }
        public int SourceLine { get => m_SourceLine.GetInt32(); set => m_SourceLine.Value = value; }
        public int BPLId { get => m_BPLId.GetInt32(); set => m_BPLId.Value = value; }
    }
}

namespace Obberel.DI.B1.Itens
{
    /// <summary>Classe de ativo fixo do SAP Business One (tabela OACS).</summary>
    public class AssetClasses : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            /// <summary>
            /// The Description property reads the column named Descr, so filters must use
            /// FieldsName.Description (the string "Descr"), not the property name.
            /// </summary>
            public static readonly string Description = "Descr";
            public static readonly string BPLId = "BPLId";
        }

        /// <summary>
        /// Code is the single key, so GetByKey&lt;AssetClasses&gt; can fetch a class by its code.
        /// </summary>
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 20) { Key = true };
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, "Descrição", 100);
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", System.Data.DbType.Int32);

        public AssetClasses() : base("OACS", false) { }

        public AssetClasses(string companyDb) : this()
        {
            DBName = companyDb;
        }

        /// <summary>
        /// Read-only, like the JournalEntries header.
        /// </summary>
        public string Code => m_Code.GetString();
        public string Description => m_Description.GetString();
        public int BPLId => m_BPLId.GetInt32();
    }
}
