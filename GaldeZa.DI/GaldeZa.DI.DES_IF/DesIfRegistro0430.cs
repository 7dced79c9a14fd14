/*
 * Maps one row of the DesIfRegistro0430 table to typed properties over the TableAdapter base, in
 * the same shape as DesIfRegistro0400. Private TableAdapterField instances hold every value,
 * FieldsName and FieldsDescription give each field its column name and label, and each property
 * forwards to exactly one field. Besides the period and dependency code, a row carries tax figures
 * as decimals (credits, debits, declared revenue, deductions, base, rate, incentive and tax
 * value), free-text explanations, and, per their labels, an accounting entry: TransId, LineID,
 * LineMemo, Account and TaxDate. The copy constructor needs the default one to run first so the
 * fields exist before CopyBy.
 */
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfRegistro0430 : TableAdapter
    {
        /// <summary>
        /// Carries only the table name that the default constructor hands to the base.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesIfRegistro0430";
        }

        #region Propriedades
        /// <summary>
        /// Id is again the only field using the longer argument list; every other field passes a
        /// DbType or a single number after its label.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DesIfPeriodoId = new TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, System.Data.DbType.Int32);
        /// <summary>
        /// DesIfPeriodoId and Cod_Depe are declared here exactly as in DesIfRegistro0400 (Int32,
        /// and text with the number 15), so the two classes describe these columns the same way.
        /// </summary>
        private TableAdapterField m_Cod_Depe = new TableAdapterField(FieldsName.Cod_Depe, FieldsDescription.Cod_Depe, 15);
        private TableAdapterField m_Sub_Titu = new TableAdapterField(FieldsName.Sub_Titu, FieldsDescription.Sub_Titu, 30);
        private TableAdapterField m_Des_Mista = new TableAdapterField(FieldsName.Des_Mista, FieldsDescription.Des_Mista, 2);
        private TableAdapterField m_Cod_Trib_DesIf = new TableAdapterField(FieldsName.Cod_Trib_DesIf, FieldsDescription.Cod_Trib_DesIf, 12);
        /// <summary>
        /// Desc_Trib_DesIf passes 4000, the largest number among the text fields here, while the
        /// other explanatory texts (Desc_Dedu, Desc_Inct_Fisc and LineMemo) each pass 255.
        /// </summary>
        private TableAdapterField m_Desc_Trib_DesIf = new TableAdapterField(FieldsName.Desc_Trib_DesIf, FieldsDescription.Desc_Trib_DesIf, 4000);
        /// <summary>
        /// The money and rate columns are all DbType.Decimal and read back through GetDecimal; none
        /// of them is derived from another here, each is stored exactly as set.
        /// </summary>
        private TableAdapterField m_Valr_Cred_Mens = new TableAdapterField(FieldsName.Valr_Cred_Mens, FieldsDescription.Valr_Cred_Mens, System.Data.DbType.Decimal);
        private TableAdapterField m_Valr_Debt_Mens = new TableAdapterField(FieldsName.Valr_Debt_Mens, FieldsDescription.Valr_Debt_Mens, System.Data.DbType.Decimal);
        private TableAdapterField m_Rece_Decl = new TableAdapterField(FieldsName.Rece_Decl, FieldsDescription.Rece_Decl, System.Data.DbType.Decimal);
        private TableAdapterField m_Dedu_Rece_decl = new TableAdapterField(FieldsName.Dedu_Rece_decl, FieldsDescription.Dedu_Rece_decl, System.Data.DbType.Decimal);
        private TableAdapterField m_Desc_Dedu = new TableAdapterField(FieldsName.Desc_Dedu, FieldsDescription.Desc_Dedu, 255);
        private TableAdapterField m_Base_Calc = new TableAdapterField(FieldsName.Base_Calc, FieldsDescription.Base_Calc, System.Data.DbType.Decimal);
        private TableAdapterField m_Aliq_ISSQN = new TableAdapterField(FieldsName.Aliq_ISSQN, FieldsDescription.Aliq_ISSQN, System.Data.DbType.Decimal);
        private TableAdapterField m_Inct_Fisc = new TableAdapterField(FieldsName.Inct_Fisc, FieldsDescription.Inct_Fisc, System.Data.DbType.Decimal);
        private TableAdapterField m_Desc_Inct_Fisc = new TableAdapterField(FieldsName.Desc_Inct_Fisc, FieldsDescription.Desc_Inct_Fisc, 255);
        private TableAdapterField m_Valr_ISSQN_Retd = new TableAdapterField(FieldsName.Valr_ISSQN_Retd, FieldsDescription.Valr_ISSQN_Retd, System.Data.DbType.Decimal);
        /// <summary>
        /// The non-enforceability reason and its process number are kept as plain text, and the
        /// class checks neither value.
        /// </summary>
        private TableAdapterField m_Motv_Nao_Exig = new TableAdapterField(FieldsName.Motv_Nao_Exig, FieldsDescription.Motv_Nao_Exig, 1);
        private TableAdapterField m_Proc_Motv_Nao_Exig = new TableAdapterField(FieldsName.Proc_Motv_Nao_Exig, FieldsDescription.Proc_Motv_Nao_Exig, 20);
        /// <summary>
        /// These five fields describe an accounting entry line, per their labels: entry code, line,
        /// memo, account and entry date.
        /// </summary>
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, System.Data.DbType.Int32);
        private TableAdapterField m_LineID = new TableAdapterField(FieldsName.LineID, FieldsDescription.LineID, System.Data.DbType.Int32);
        private TableAdapterField m_LineMemo = new TableAdapterField(FieldsName.LineMemo, FieldsDescription.LineMemo, 255);
        private TableAdapterField m_Account = new TableAdapterField(FieldsName.Account, FieldsDescription.Account, 30);
        private TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, FieldsDescription.TaxDate, System.Data.DbType.DateTime);

        /// <summary>
        /// Each column name matches its property name exactly; note that Dedu_Rece_decl ends in
        /// lowercase in both the name and the property, so any lookup by this string must use that
        /// exact case.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            public static readonly string Cod_Depe = "Cod_Depe";
            public static readonly string Sub_Titu = "Sub_Titu";
            public static readonly string Des_Mista = "Des_Mista";
            public static readonly string Cod_Trib_DesIf = "Cod_Trib_DesIf";
            public static readonly string Desc_Trib_DesIf = "Desc_Trib_DesIf";
            public static readonly string Valr_Cred_Mens = "Valr_Cred_Mens";
            public static readonly string Valr_Debt_Mens = "Valr_Debt_Mens";
            public static readonly string Rece_Decl = "Rece_Decl";
            public static readonly string Dedu_Rece_decl = "Dedu_Rece_decl";
            public static readonly string Desc_Dedu = "Desc_Dedu";
            public static readonly string Base_Calc = "Base_Calc";
            public static readonly string Aliq_ISSQN = "Aliq_ISSQN";
            public static readonly string Inct_Fisc = "Inct_Fisc";
            public static readonly string Desc_Inct_Fisc = "Desc_Inct_Fisc";
            public static readonly string Valr_ISSQN_Retd = "Valr_ISSQN_Retd";
            public static readonly string Motv_Nao_Exig = "Motv_Nao_Exig";
            public static readonly string Proc_Motv_Nao_Exig = "Proc_Motv_Nao_Exig";
            public static readonly string TransId = "TransId";
            public static readonly string LineID = "LineID";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string Account = "Account";
            public static readonly string TaxDate = "TaxDate";
        }

        /// <summary>
        /// Readable Portuguese labels, passed as each field's second argument; unlike the 0400
        /// class, Id and DesIfPeriodoId get their own labels here.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DesIfPeriodoId = "N° do Periodo";
            public static readonly string Cod_Depe = "Código Dependência";
            public static readonly string Sub_Titu = "SubTitulo Analítico";
            public static readonly string Des_Mista = "Desdobramento de conta mista";
            public static readonly string Cod_Trib_DesIf = "Código de Tributação DES-IF";
            public static readonly string Desc_Trib_DesIf = "Discriminação Tributação DES-IF";
            public static readonly string Valr_Cred_Mens = "Valor Lançamentos a Crédito";
            public static readonly string Valr_Debt_Mens = "Valor Lançamentos a Débito";
            public static readonly string Rece_Decl = "Valor Receita Tributável ISSQN";
            public static readonly string Dedu_Rece_decl = "Valor Deduções";
            public static readonly string Desc_Dedu = "Discriminação das Deduções";
            public static readonly string Base_Calc = "Valor Base de Cálculo ISSQN";
            public static readonly string Aliq_ISSQN = "Aliquota ISSQN";
            public static readonly string Inct_Fisc = "Valor Incentivo Fiscal";
            public static readonly string Desc_Inct_Fisc = "Discriminação Incentivo Fiscal";
            public static readonly string Valr_ISSQN_Retd = "Valor do ISSQN";
            public static readonly string Motv_Nao_Exig = "Motivo da Não Exigibilidade";
            public static readonly string Proc_Motv_Nao_Exig = "Número do Processo";
            public static readonly string TransId = "Código Lançamento";
            public static readonly string LineID = "Linha Lançamento";
            public static readonly string LineMemo = "Histórico";
            public static readonly string Account = "Conta Contábil";
            public static readonly string TaxDate = "Data Lançamento";
        }

        /// <summary>
        /// Every property forwards to one field: the getter converts through the field's typed
        /// accessor and the setter stores the value unchanged.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DesIfPeriodoId
        {
            get { return m_DesIfPeriodoId.GetInt32(); }
            set { m_DesIfPeriodoId.Value = value; }
        }

        public string Cod_Depe
        {
            get { return m_Cod_Depe.GetString(); }
            set { m_Cod_Depe.Value = value; }
        }

        public string Sub_Titu
        {
            get { return m_Sub_Titu.GetString(); }
            set { m_Sub_Titu.Value = value; }
        }

        public string Des_Mista
        {
            get { return m_Des_Mista.GetString(); }
            set { m_Des_Mista.Value = value; }
        }

        public string Cod_Trib_DesIf
        {
            get { return m_Cod_Trib_DesIf.GetString(); }
            set { m_Cod_Trib_DesIf.Value = value; }
        }

        public string Desc_Trib_DesIf
        {
            get { return m_Desc_Trib_DesIf.GetString(); }
            set { m_Desc_Trib_DesIf.Value = value; }
        }

        /// <summary>
        /// The property type is decimal, so an int assigned here converts implicitly while a double
        /// needs an explicit cast before it reaches the field.
        /// </summary>
        public decimal Valr_Cred_Mens
        {
            get { return m_Valr_Cred_Mens.GetDecimal(); }
            set { m_Valr_Cred_Mens.Value = value; }
        }

        public decimal Valr_Debt_Mens
        {
            get { return m_Valr_Debt_Mens.GetDecimal(); }
            set { m_Valr_Debt_Mens.Value = value; }
        }

        public decimal Rece_Decl
        {
            get { return m_Rece_Decl.GetDecimal(); }
            set { m_Rece_Decl.Value = value; }
        }

        public decimal Dedu_Rece_decl
        {
            get { return m_Dedu_Rece_decl.GetDecimal(); }
            set { m_Dedu_Rece_decl.Value = value; }
        }

        public string Desc_Dedu
        {
            get { return m_Desc_Dedu.GetString(); }
            set { m_Desc_Dedu.Value = value; }
        }

        public decimal Base_Calc
        {
            get { return m_Base_Calc.GetDecimal(); }
            set { m_Base_Calc.Value = value; }
        }

        /// <summary>
        /// The rate is held as a plain decimal with no scaling applied by this class, so whatever
        /// form the caller stores is what is read back.
        /// </summary>
        public decimal Aliq_ISSQN
        {
            get { return m_Aliq_ISSQN.GetDecimal(); }
            set { m_Aliq_ISSQN.Value = value; }
        }

        public decimal Inct_Fisc
        {
            get { return m_Inct_Fisc.GetDecimal(); }
            set { m_Inct_Fisc.Value = value; }
        }

        public string Desc_Inct_Fisc
        {
            get { return m_Desc_Inct_Fisc.GetString(); }
            set { m_Desc_Inct_Fisc.Value = value; }
        }

        public decimal Valr_ISSQN_Retd
        {
            get { return m_Valr_ISSQN_Retd.GetDecimal(); }
            set { m_Valr_ISSQN_Retd.Value = value; }
        }

        public string Motv_Nao_Exig
        {
            get { return m_Motv_Nao_Exig.GetString(); }
            set { m_Motv_Nao_Exig.Value = value; }
        }

        public string Proc_Motv_Nao_Exig
        {
            get { return m_Proc_Motv_Nao_Exig.GetString(); }
            set { m_Proc_Motv_Nao_Exig.Value = value; }
        }

        /// <summary>
        /// TransId and LineID are Int32 like Id but use the short constructor form, without Id's
        /// extra numbers and flags.
        /// </summary>
        public int TransId
        {
            get { return m_TransId.GetInt32(); }
            set { m_TransId.Value = value; }
        }

        public int LineID
        {
            get { return m_LineID.GetInt32(); }
            set { m_LineID.Value = value; }
        }

        public string LineMemo
        {
            get { return m_LineMemo.GetString(); }
            set { m_LineMemo.Value = value; }
        }

        public string Account
        {
            get { return m_Account.GetString(); }
            set { m_Account.Value = value; }
        }

        /// <summary>
        /// TaxDate is the only DateTime field in this class and reads back through GetDateTime.
        /// </summary>
        public System.DateTime TaxDate
        {
            get { return m_TaxDate.GetDateTime(); }
            set { m_TaxDate.Value = value; }
        }
        #endregion //Propriedades

        #region Construtores

        /// <summary>
        /// Hands the table name and a false flag to TableAdapter; the field initializers have
        /// already run by then, since C# runs them before the base constructor call.
        /// </summary>
        public DesIfRegistro0430() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Runs this() first so the base receives the table name and every field exists, then
        /// copies from the given instance with the inherited CopyBy.
        /// </summary>
        public DesIfRegistro0430(DesIfRegistro0430 movimento) : this()
        {
            CopyBy(movimento);
        }
        #endregion //Construtores
    }
}
