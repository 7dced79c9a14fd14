/*
 * Describes one row of the ProvisioningJournalEntry table as typed properties over a TableAdapter
 * base. FieldsName holds the column names and FieldsDescription holds the display labels, and each
 * private TableAdapterField pairs one of each with a type. Every property except ImpostoID reads
 * through its field's typed getter and writes to its Value. The class adds no behaviour of its
 * own: Create is empty and the constructor only passes the table name to the base. Credit, Debit
 * and Saldo are independent decimal columns, so nothing here keeps Saldo in step with the other
 * two.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.ProvisioningWts
{
    public class ProvisioningJournalEntry : TableAdapter
    {
        /// <summary>
        /// Column names used to build the fields below; each entry matches its member name except
        /// OcrCode, whose column is LCMCenterCost.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string TransId = "TransId";
            public static readonly string CardCode = "CardCode";
            public static readonly string Account = "Account";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string RefDate = "RefDate";
            public static readonly string Credit = "Credit";
            public static readonly string Debit = "Debit";
            public static readonly string Saldo = "Saldo";
            public static readonly string Project = "Project";
            public static readonly string BPLId = "BPLId";
            public static readonly string TransLineId = "TransLineId";
            public static readonly string OcrCode = "LCMCenterCost";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string TaxTypeId = "TaxTypeId";
        }

        /// <summary>
        /// Portuguese display labels paired by member name with FieldsName; TransId, LineMemo,
        /// Saldo and TaxTypeId reuse the column name as their label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string TransId = "TransId";
            public static readonly string CardCode = "Parceiro";
            public static readonly string Account = "Conta";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string RefDate = "Data Referencia";
            public static readonly string Credit = "Crédito";
            public static readonly string Debit = "Débito";
            public static readonly string Saldo = "Saldo";
            public static readonly string Project = "Projeto";
            public static readonly string BPLId = "Filial";
            public static readonly string TransLineId = "Id.Linha";
            public static readonly string OcrCode = "Centro de Custo LCM";
            public static readonly string OcrCode2 = "Dimensão 2";
            public static readonly string OcrCode3 = "Dimensão 3";
            public static readonly string OcrCode4 = "Dimensão 4";
            public static readonly string OcrCode5 = "Dimensão 5";
            public static readonly string TaxTypeId = "TaxTypeId";
        }

        /// <summary>
        /// One field object per column, created with each instance; the third argument is a DbType,
        /// except for the text columns CardCode, Account, LineMemo and Project, which pass the
        /// number 60 in its place.
        /// </summary>
        private readonly TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, DbType.Int32);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 60);
        private readonly TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, FieldsDescription.Account, 60);
        private readonly TableAdapterField m_LineMemo = new TableAdapterField(FieldsName.LineMemo, FieldsDescription.LineMemo, 60);
        private readonly TableAdapterField m_RefDate = new TableAdapterField(FieldsName.RefDate, FieldsDescription.RefDate, DbType.DateTime);
        private readonly TableAdapterField m_Credit = new TableAdapterField(FieldsName.Credit, FieldsDescription.Credit, DbType.Decimal);
        private readonly TableAdapterField m_Debit = new TableAdapterField(FieldsName.Debit, FieldsDescription.Debit, DbType.Decimal);
        private readonly TableAdapterField m_Saldo = new TableAdapterField(FieldsName.Saldo, FieldsDescription.Saldo, DbType.Decimal);
        private readonly TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, FieldsDescription.Project, 60);
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, FieldsDescription.BPLId, DbType.Int32);
        private readonly TableAdapterField m_TransLineId = new TableAdapterField(FieldsName.TransLineId, FieldsDescription.TransLineId, DbType.Int32);
        /// <summary>
        /// The OcrCode columns pass DbType.String instead of the 60 used by the other text columns,
        /// and this one maps to the LCMCenterCost column.
        /// </summary>
        private readonly TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, FieldsDescription.OcrCode, DbType.String);
        private readonly TableAdapterField m_OcrCode2 = new TableAdapterField(FieldsName.OcrCode2, FieldsDescription.OcrCode2, DbType.String);
        private readonly TableAdapterField m_OcrCode3 = new TableAdapterField(FieldsName.OcrCode3, FieldsDescription.OcrCode3, DbType.String);
        private readonly TableAdapterField m_OcrCode4 = new TableAdapterField(FieldsName.OcrCode4, FieldsDescription.OcrCode4, DbType.String);
        private readonly TableAdapterField m_OcrCode5 = new TableAdapterField(FieldsName.OcrCode5, FieldsDescription.OcrCode5, DbType.String);
        private readonly TableAdapterField m_TaxTypeId = new TableAdapterField(FieldsName.TaxTypeId, FieldsDescription.TaxTypeId, DbType.Int32);

        /// <summary>
        /// Passes only the table name and flag to the base; the columns come from the field
        /// initializers, which in C# run before the base constructor is called.
        /// </summary>
        public ProvisioningJournalEntry()
            : base("ProvisioningJournalEntry", false)
        {

        }

        /// <summary>
        /// Overrides the base Create with an empty body, so calling Create on this adapter does
        /// nothing.
        /// </summary>
        public override void Create()
        {
        }

        /// <summary>
        /// Each property is a thin pass-through: the getter converts the stored Value with the
        /// field's typed getter, and the setter assigns the given value to Value.
        /// </summary>
        public int TransId
        {
            get { return m_TransId.GetInt32(); }
            set { m_TransId.Value = value; }
        }
        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }  
        }
        public string Account
        {
            get { return m_Account.GetString(); }
            set { m_Account.Value = value; }   
        }
        public string LineMemo
        {
            get { return m_LineMemo.GetString(); }
            set { m_LineMemo.Value = value; }    
        }
        public DateTime RefDate
        {
            get { return m_RefDate.GetDateTime(); }
            set { m_RefDate.Value = value; }    
        }
        public decimal Credit
        {
            get { return m_Credit.GetDecimal(); }
            set { m_Credit.Value = value; }     
        }
        public decimal Debit
        {
            get { return m_Debit.GetDecimal(); }
            set { m_Debit.Value = value; }
        }
        /// <summary>
        /// Saldo has its own column and setter and is not derived from Credit and Debit here, so
        /// callers must set it themselves.
        /// </summary>
        public decimal Saldo
        {
            get { return m_Saldo.GetDecimal(); }
            set { m_Saldo.Value = value; }    
        }
        public string Project
        {
            get { return m_Project.GetString(); }
            set { m_Project.Value = value; }   
        }
        public int BPLId
        {
            get { return m_BPLId.GetInt32(); }
            set { m_BPLId.Value = value; }
        }

        public int TransLineId
        {
            get { return m_TransLineId.GetInt32(); }
            set { m_TransLineId.Value = value; }
        }

        /// <summary>
        /// Plain auto-property with no TableAdapterField behind it, so its value lives only on this
        /// object and has no entry in FieldsName.
        /// </summary>
        public Int32 ImpostoID { get; set; }

        /// <summary>
        /// Named OcrCode but backed by m_OcrCode, whose column is LCMCenterCost, so queries against
        /// the table must use that column name.
        /// </summary>
        public string OcrCode
        {
            get { return m_OcrCode.GetString(); }
            set { m_OcrCode.Value = value; }
        }
        public string OcrCode2
        {
            get { return m_OcrCode2.GetString(); }
            set { m_OcrCode2.Value = value; }
        }

        public string OcrCode3
        {
            get { return m_OcrCode3.GetString(); }
            set { m_OcrCode3.Value = value; }
        }
        public string OcrCode4
        {
            get { return m_OcrCode4.GetString(); }
            set { m_OcrCode4.Value = value; }
        }

        public string OcrCode5
        {
            get { return m_OcrCode5.GetString(); }
            set { m_OcrCode5.Value = value; }
        }

        /// <summary>
        /// Int32 column whose name and label are both TaxTypeId; unlike ImpostoID, it is backed by
        /// a field.
        /// </summary>
        public int TaxTypeId
        {
            get { return m_TaxTypeId.GetInt32(); }
            set { m_TaxTypeId.Value = value; }
        }
    }
}
