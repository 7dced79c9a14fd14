/*
 * Declares the temporary table "ImpostoRetido" as a TaxOneTabelaTemporaria with twenty-six
 * columns. Each column is a private TableAdapterField named from the nested FieldsName struct.
 * Every field passes null where HistoricoPadrao passes a description, then sets either a string
 * size or a DbType. The three money columns Debit, Credit and Saldo also share one precision and
 * scale pair. The class declares no properties for these fields.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class ImpostoRetido : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// Shared by Debit, Credit and Saldo. Read as precision and scale, 21 and 6 leave 15 digits
        /// before the decimal point, so 123456789012345.123456 is the widest value that fits.
        /// </summary>
        private const int iDecimalPrecion = 21;
        private const int iDecimalScale = 6;

        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// Sel is the only Boolean column in this table.
        /// </summary>
        private TableAdapterField m_Sel = new TableAdapterField(FieldsName.Sel, null, DbType.Boolean);
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, null, DbType.Int32);
        /// <summary>
        /// String sizes vary by column: 60 for codes such as CardCode and Project, 200 for Account,
        /// 300 for BPLName and 500 for LineMemo.
        /// </summary>
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 60);
        private TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, null, 200);
        private TableAdapterField m_LineMemo = new TableAdapterField(FieldsName.LineMemo, null, 500);
        /// <summary>
        /// RefDate, TaxDate, DueDate and MthDate are the four DateTime columns.
        /// </summary>
        private TableAdapterField m_RefDate = new TableAdapterField(FieldsName.RefDate, null, DbType.DateTime);
        private TableAdapterField m_Debit = new TableAdapterField(FieldsName.Debit, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Credit = new TableAdapterField(FieldsName.Credit, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Saldo = new TableAdapterField(FieldsName.Saldo, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, null, 60);
        private TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, null, DbType.DateTime);
        private TableAdapterField m_DueDate = new TableAdapterField(FieldsName.DueDate, null, DbType.DateTime);
        private TableAdapterField m_MthDate = new TableAdapterField(FieldsName.MthDate, null, DbType.DateTime);
        private TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, null, DbType.Int32);
        private TableAdapterField m_BPLName = new TableAdapterField(FieldsName.BPLName, null, 300);
        /// <summary>
        /// The field is named m_TranLineId, but its column name comes from FieldsName.TransLineId,
        /// whose text is "TransLineId".
        /// </summary>
        private TableAdapterField m_TranLineId = new TableAdapterField(FieldsName.TransLineId, null, DbType.Int32);
        private TableAdapterField m_ProfitCode = new TableAdapterField(FieldsName.ProfitCode, null, 60);
        private TableAdapterField m_OcrCode2 = new TableAdapterField(FieldsName.OcrCode2, null, 60);
        private TableAdapterField m_OcrCode3 = new TableAdapterField(FieldsName.OcrCode3, null, 60);
        private TableAdapterField m_OcrCode4 = new TableAdapterField(FieldsName.OcrCode4, null, 60);
        private TableAdapterField m_OcrCode5 = new TableAdapterField(FieldsName.OcrCode5, null, 60);
        /// <summary>
        /// Canceled is declared as a 60-character string, not as a Boolean like Sel.
        /// </summary>
        private TableAdapterField m_Canceled = new TableAdapterField(FieldsName.Canceled, null, 60);
        private TableAdapterField m_TaxTypeId = new TableAdapterField(FieldsName.TaxTypeId, null, DbType.Int32);

        /// <summary>
        /// Passes the literal table name "ImpostoRetido" and false to the base constructor, the
        /// same pattern the other tables here follow.
        /// </summary>
        public ImpostoRetido() : base("ImpostoRetido", false)
        {
        }

        /// <summary>
        /// Holds only column names. Unlike HistoricoPadrao there is no FieldsDescription struct,
        /// which matches the null descriptions passed above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Sel = "Sel";
            public static readonly string TransId = "TransId";
            public static readonly string CardCode = "CardCode";
            public static readonly string Account = "Account";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string RefDate = "RefDate";
            public static readonly string Credit = "Credit";
            public static readonly string Debit = "Debit";
            public static readonly string Saldo = "Saldo";
            public static readonly string Project = "Project";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string MthDate = "MthDate";
            public static readonly string BPLId = "BPLId";
            public static readonly string BPLName = "BPLName";
            public static readonly string ProfitCode = "ProfitCode";
            public static readonly string TransLineId = "TransLineId";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string Canceled = "Canceled";
            public static readonly string TaxTypeId = "TaxTypeId";
        }

    }
}
