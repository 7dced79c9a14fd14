/*
 * Maps one row of the DesIfRegistro0440 table to a typed object built on Obberel.DI.TableAdapter.
 * Each column is held in a private TableAdapterField. Each field is built from a name in
 * FieldsName, a label in FieldsDescription, and either a DbType or an integer size. The public
 * properties read those fields through typed getters and write them through Value, so no property
 * keeps state of its own. The parameterless constructor hands the table name to the base class.
 * The copy constructor runs that setup first and then asks the base class to copy another
 * instance's values.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Typed row for DesIfRegistro0440. The base class receives the table name, and each property
    /// below is a thin typed view of one TableAdapterField.
    /// </summary>
    public class DesIfRegistro0440 : Obberel.DI.TableAdapter 
    {
        /// <summary>
        /// Key column. Unlike every other field here, it passes a size of 11, a default of 0 boxed
        /// as object, and two true flags to the TableAdapterField constructor. What the flags mean
        /// is decided inside TableAdapterField.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, (object)0, true, true);
        /// <summary>
        /// Int32 column holding the period id. Unlike Id, it gives no size, default or flags.
        /// </summary>
        private Obberel.DI.TableAdapterField m_DesIfPeriodoId = new Obberel.DI.TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, System.Data.DbType.Int32);
        /// <summary>
        /// String column. The third argument is an int rather than a DbType, so the size-taking
        /// constructor is used, here with a size of 6.
        /// </summary>
        private Obberel.DI.TableAdapterField m_CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 6);
        /// <summary>
        /// Text column of size 20. Its human-readable label comes from FieldsDescription rather
        /// than from the column name.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Cod_Trib_DesIf = new Obberel.DI.TableAdapterField(FieldsName.Cod_Trib_DesIf, FieldsDescription.Cod_Trib_DesIf, 20);
        /// <summary>
        /// Free-text columns in this class, such as this one, pass 255 as their size.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Desc_Trib_DesIf = new Obberel.DI.TableAdapterField(FieldsName.Desc_Trib_DesIf, FieldsDescription.Desc_Trib_DesIf, 255);
        /// <summary>
        /// Decimal columns pass only the DbType, so no size or scale is given to TableAdapterField
        /// here.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Rece_Decl_Cnso = new Obberel.DI.TableAdapterField(FieldsName.Rece_Decl_Cnso, FieldsDescription.Rece_Decl_Cnso, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Dedu_Rece_Decl_Sub_Titu = new Obberel.DI.TableAdapterField(FieldsName.Dedu_Rece_Decl_Sub_Titu, FieldsDescription.Dedu_Rece_Decl_Sub_Titu, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Dedu_Rece_Decl_Cnso = new Obberel.DI.TableAdapterField(FieldsName.Dedu_Rece_Decl_Cnso, FieldsDescription.Dedu_Rece_Decl_Cnso, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Desc_Dedu = new Obberel.DI.TableAdapterField(FieldsName.Desc_Dedu, FieldsDescription.Desc_Dedu, 255);
        private Obberel.DI.TableAdapterField m_Base_Calc = new Obberel.DI.TableAdapterField(FieldsName.Base_Calc, FieldsDescription.Base_Calc, System.Data.DbType.Decimal);
        /// <summary>
        /// The rate is stored like the amounts, as a plain Decimal. Nothing in this class relates
        /// it to Base_Calc or to the ISSQN amounts.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Aliq_ISSQN = new Obberel.DI.TableAdapterField(FieldsName.Aliq_ISSQN, FieldsDescription.Aliq_ISSQN, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Valr_ISSQN_Devd = new Obberel.DI.TableAdapterField(FieldsName.Valr_ISSQN_Devd, FieldsDescription.Valr_ISSQN_Devd, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Valr_ISSQN_Retd = new Obberel.DI.TableAdapterField(FieldsName.Valr_ISSQN_Retd, FieldsDescription.Valr_ISSQN_Retd, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Inct_Fisc_Sub_Titu = new Obberel.DI.TableAdapterField(FieldsName.Inct_Fisc_Sub_Titu, FieldsDescription.Inct_Fisc_Sub_Titu, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Inct_Fisc = new Obberel.DI.TableAdapterField(FieldsName.Inct_Fisc, FieldsDescription.Inct_Fisc, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Desc_Inct_Fisc = new Obberel.DI.TableAdapterField(FieldsName.Desc_Inct_Fisc, FieldsDescription.Desc_Inct_Fisc, 255);
        private Obberel.DI.TableAdapterField m_Valr_A_Cmpn = new Obberel.DI.TableAdapterField(FieldsName.Valr_A_Cmpn, FieldsDescription.Valr_A_Cmpn, System.Data.DbType.Decimal);
        /// <summary>
        /// Kept as a 6-character string rather than a date. Any period format is up to whoever sets
        /// it.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Cmpe_Orig_Cred = new Obberel.DI.TableAdapterField(FieldsName.Cmpe_Orig_Cred, FieldsDescription.Cmpe_Orig_Cred, 6);
        private Obberel.DI.TableAdapterField m_Valr_Orig_Cred = new Obberel.DI.TableAdapterField(FieldsName.Valr_Orig_Cred, FieldsDescription.Valr_Orig_Cred, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Valr_ISSQN_Rclh = new Obberel.DI.TableAdapterField(FieldsName.Valr_ISSQN_Rclh, FieldsDescription.Valr_ISSQN_Rclh, System.Data.DbType.Decimal);
        /// <summary>
        /// Int32 code. The process number that goes with it is a separate 20-character string in
        /// Proc_Motv_Nao_Exig, and the class does not check that the two are set together.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Motv_Nao_Exig = new Obberel.DI.TableAdapterField(FieldsName.Motv_Nao_Exig, FieldsDescription.Motv_Nao_Exig, System.Data.DbType.Int32);
        private Obberel.DI.TableAdapterField m_Proc_Motv_Nao_Exig = new Obberel.DI.TableAdapterField(FieldsName.Proc_Motv_Nao_Exig, FieldsDescription.Proc_Motv_Nao_Exig, 20);
        /// <summary>
        /// Last column declared. Like every decimal here, it is only stored and never derived from
        /// the due, retained, incentive or compensation amounts.
        /// </summary>
        private Obberel.DI.TableAdapterField m_ISSQN_A_Relh = new Obberel.DI.TableAdapterField(FieldsName.ISSQN_A_Relh, FieldsDescription.ISSQN_A_Relh, System.Data.DbType.Decimal);
        /// <summary>
        /// Holds the table name passed to the base constructor. The struct is used only as a holder
        /// for a static string and is never instantiated here.
        /// </summary>
        public struct Definition
        {
            
            /// <summary>
            /// Static readonly rather than const, so the value is read at run time instead of being
            /// copied into callers.
            /// </summary>
            public static readonly string TableName = "DesIfRegistro0440";
        }
        
        /// <summary>
        /// Column names, one per TableAdapterField above. Each string equals the name of the
        /// matching property, so code can look up a column by the same name it uses for the
        /// property.
        /// </summary>
        public struct FieldsName
        {
            
            /// <summary>
            /// Passed as the first argument of m_Id. The other entries pair the same way with their
            /// fields.
            /// </summary>
            public static readonly string Id = "Id";
            
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            
            public static readonly string CNPJ = "CNPJ";
            
            public static readonly string Cod_Trib_DesIf = "Cod_Trib_DesIf";
            
            public static readonly string Desc_Trib_DesIf = "Desc_Trib_DesIf";
            
            public static readonly string Rece_Decl_Cnso = "Rece_Decl_Cnso";
            
            public static readonly string Dedu_Rece_Decl_Sub_Titu = "Dedu_Rece_Decl_Sub_Titu";
            
            public static readonly string Dedu_Rece_Decl_Cnso = "Dedu_Rece_Decl_Cnso";
            
            public static readonly string Desc_Dedu = "Desc_Dedu";
            
            public static readonly string Base_Calc = "Base_Calc";
            
            public static readonly string Aliq_ISSQN = "Aliq_ISSQN";
            
            public static readonly string Valr_ISSQN_Devd = "Valr_ISSQN_Devd";
            
            public static readonly string Valr_ISSQN_Retd = "Valr_ISSQN_Retd";
            
            public static readonly string Inct_Fisc_Sub_Titu = "Inct_Fisc_Sub_Titu";
            
            public static readonly string Inct_Fisc = "Inct_Fisc";
            
            public static readonly string Desc_Inct_Fisc = "Desc_Inct_Fisc";
            
            public static readonly string Valr_A_Cmpn = "Valr_A_Cmpn";
            
            public static readonly string Cmpe_Orig_Cred = "Cmpe_Orig_Cred";
            
            public static readonly string Valr_Orig_Cred = "Valr_Orig_Cred";
            
            public static readonly string Valr_ISSQN_Rclh = "Valr_ISSQN_Rclh";
            
            public static readonly string Motv_Nao_Exig = "Motv_Nao_Exig";
            
            public static readonly string Proc_Motv_Nao_Exig = "Proc_Motv_Nao_Exig";
            
            public static readonly string ISSQN_A_Relh = "ISSQN_A_Relh";
        }
        
        /// <summary>
        /// Readable labels for the same columns, passed as the second constructor argument of each
        /// field.
        /// </summary>
        public struct FieldsDescription
        {
            
            /// <summary>
            /// For Id, DesIfPeriodoId and CNPJ, the label is identical to the column name. The
            /// remaining labels are descriptive Portuguese text.
            /// </summary>
            public static readonly string Id = "Id";
            
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            
            public static readonly string CNPJ = "CNPJ";
            
            public static readonly string Cod_Trib_DesIf = "Código de Tributação DES-IF";
            
            public static readonly string Desc_Trib_DesIf = "Descrição da Tributação DES-IF";
            
            public static readonly string Rece_Decl_Cnso = "Valor Receita Tributável ISSQN";
            
            public static readonly string Dedu_Rece_Decl_Sub_Titu = "Valor da Dedução por Subtítulo";
            
            public static readonly string Dedu_Rece_Decl_Cnso = "Valor da Dedução da Receita Declarada";
            
            public static readonly string Desc_Dedu = "Identificação da Dedução da Receita";
            
            public static readonly string Base_Calc = "Base de Calculo";
            
            public static readonly string Aliq_ISSQN = "Aliquota do ISSQN";
            
            public static readonly string Valr_ISSQN_Devd = "Valor do ISSQN Devido";
            
            public static readonly string Valr_ISSQN_Retd = "Valor do ISSQN Retido";
            
            public static readonly string Inct_Fisc_Sub_Titu = "Incetivo Fiscal Sub_Titulo";
            
            public static readonly string Inct_Fisc = "Valor Incetivo Fiscal";
            
            public static readonly string Desc_Inct_Fisc = "Descrição Incentivo Fiscal";
            
            public static readonly string Valr_A_Cmpn = "Valor A Compensar";
            
            public static readonly string Cmpe_Orig_Cred = "Competência Origem Crédito";
            
            public static readonly string Valr_Orig_Cred = "Valor do Crédito de Origem";
            
            /// <summary>
            /// Label text differs from the column name's wording, so searching by label and by name
            /// will not match each other.
            /// </summary>
            public static readonly string Valr_ISSQN_Rclh = "Valor do ISSQN";
            
            public static readonly string Motv_Nao_Exig = "Motivo da Não Exigibilidade";
            
            public static readonly string Proc_Motv_Nao_Exig = "Número do Processo";
            
            public static readonly string ISSQN_A_Relh = "ISSQN A Recolher";
        }
        
        /// <summary>
        /// Passes the table name and false to TableAdapter. C# runs the instance field initializers
        /// above before this base call, so all column fields already exist when the base
        /// constructor executes.
        /// </summary>
        public DesIfRegistro0440() : 
                base(Definition.TableName, false)
        {
        }
        
        /// <summary>
        /// Copy constructor. It calls this() first so the table name is set before CopyBy runs.
        /// CopyBy then takes values from movimento; what is copied and how a null argument is
        /// treated are decided by the base class.
        /// </summary>
        public DesIfRegistro0440(DesIfRegistro0440 movimento) : 
                this()
        {
            base.CopyBy(movimento);
        }
        
        /// <summary>
        /// Each property follows one pattern. The getter converts the stored value with the field's
        /// typed accessor (GetInt32, GetString or GetDecimal). The setter stores the value in
        /// Value, boxed as object.
        /// </summary>
        public int Id
        {
            get
            {
                return this.m_Id.GetInt32();
            }
            set
            {
                this.m_Id.Value = value;
            }
        }
        
        public int DesIfPeriodoId
        {
            get
            {
                return this.m_DesIfPeriodoId.GetInt32();
            }
            set
            {
                this.m_DesIfPeriodoId.Value = value;
            }
        }
        
        /// <summary>
        /// Returns the stored text through GetString. The declared size of 6 is not checked in this
        /// setter.
        /// </summary>
        public string CNPJ
        {
            get
            {
                return this.m_CNPJ.GetString();
            }
            set
            {
                this.m_CNPJ.Value = value;
            }
        }
        
        public string Cod_Trib_DesIf
        {
            get
            {
                return this.m_Cod_Trib_DesIf.GetString();
            }
            set
            {
                this.m_Cod_Trib_DesIf.Value = value;
            }
        }
        
        public string Desc_Trib_DesIf
        {
            get
            {
                return this.m_Desc_Trib_DesIf.GetString();
            }
            set
            {
                this.m_Desc_Trib_DesIf.Value = value;
            }
        }
        
        /// <summary>
        /// First of the monetary columns. Setting it does not update Base_Calc or any other amount.
        /// </summary>
        public decimal Rece_Decl_Cnso
        {
            get
            {
                return this.m_Rece_Decl_Cnso.GetDecimal();
            }
            set
            {
                this.m_Rece_Decl_Cnso.Value = value;
            }
        }
        
        public decimal Dedu_Rece_Decl_Sub_Titu
        {
            get
            {
                return this.m_Dedu_Rece_Decl_Sub_Titu.GetDecimal();
            }
            set
            {
                this.m_Dedu_Rece_Decl_Sub_Titu.Value = value;
            }
        }
        
        public decimal Dedu_Rece_Decl_Cnso
        {
            get
            {
                return this.m_Dedu_Rece_Decl_Cnso.GetDecimal();
            }
            set
            {
                this.m_Dedu_Rece_Decl_Cnso.Value = value;
            }
        }
        
        public string Desc_Dedu
        {
            get
            {
                return this.m_Desc_Dedu.GetString();
            }
            set
            {
                this.m_Desc_Dedu.Value = value;
            }
        }
        
        /// <summary>
        /// Set independently of the revenue and deduction columns, since the class performs no
        /// calculation.
        /// </summary>
        public decimal Base_Calc
        {
            get
            {
                return this.m_Base_Calc.GetDecimal();
            }
            set
            {
                this.m_Base_Calc.Value = value;
            }
        }
        
        /// <summary>
        /// Read back through GetDecimal like the amounts, so a rate and a money value have the same
        /// type here.
        /// </summary>
        public decimal Aliq_ISSQN
        {
            get
            {
                return this.m_Aliq_ISSQN.GetDecimal();
            }
            set
            {
                this.m_Aliq_ISSQN.Value = value;
            }
        }
        
        public decimal Valr_ISSQN_Devd
        {
            get
            {
                return this.m_Valr_ISSQN_Devd.GetDecimal();
            }
            set
            {
                this.m_Valr_ISSQN_Devd.Value = value;
            }
        }
        
        public decimal Valr_ISSQN_Retd
        {
            get
            {
                return this.m_Valr_ISSQN_Retd.GetDecimal();
            }
            set
            {
                this.m_Valr_ISSQN_Retd.Value = value;
            }
        }
        
        public decimal Inct_Fisc_Sub_Titu
        {
            get
            {
                return this.m_Inct_Fisc_Sub_Titu.GetDecimal();
            }
            set
            {
                this.m_Inct_Fisc_Sub_Titu.Value = value;
            }
        }
        
        public decimal Inct_Fisc
        {
            get
            {
                return this.m_Inct_Fisc.GetDecimal();
            }
            set
            {
                this.m_Inct_Fisc.Value = value;
            }
        }
        
        public string Desc_Inct_Fisc
        {
            get
            {
                return this.m_Desc_Inct_Fisc.GetString();
            }
            set
            {
                this.m_Desc_Inct_Fisc.Value = value;
            }
        }
        
        public decimal Valr_A_Cmpn
        {
            get
            {
                return this.m_Valr_A_Cmpn.GetDecimal();
            }
            set
            {
                this.m_Valr_A_Cmpn.Value = value;
            }
        }
        
        /// <summary>
        /// Getter returns the stored text as is; it is not parsed into a period or date.
        /// </summary>
        public string Cmpe_Orig_Cred
        {
            get
            {
                return this.m_Cmpe_Orig_Cred.GetString();
            }
            set
            {
                this.m_Cmpe_Orig_Cred.Value = value;
            }
        }
        
        public decimal Valr_Orig_Cred
        {
            get
            {
                return this.m_Valr_Orig_Cred.GetDecimal();
            }
            set
            {
                this.m_Valr_Orig_Cred.Value = value;
            }
        }
        
        public decimal Valr_ISSQN_Rclh
        {
            get
            {
                return this.m_Valr_ISSQN_Rclh.GetDecimal();
            }
            set
            {
                this.m_Valr_ISSQN_Rclh.Value = value;
            }
        }
        
        /// <summary>
        /// Stored as Int32; any mapping of codes to reasons lies outside this class.
        /// </summary>
        public int Motv_Nao_Exig
        {
            get
            {
                return this.m_Motv_Nao_Exig.GetInt32();
            }
            set
            {
                this.m_Motv_Nao_Exig.Value = value;
            }
        }
        
        /// <summary>
        /// String process number paired with Motv_Nao_Exig. Each setter writes only its own field.
        /// </summary>
        public string Proc_Motv_Nao_Exig
        {
            get
            {
                return this.m_Proc_Motv_Nao_Exig.GetString();
            }
            set
            {
                this.m_Proc_Motv_Nao_Exig.Value = value;
            }
        }
        
        /// <summary>
        /// Setting this does not recompute it from Valr_ISSQN_Devd, Valr_ISSQN_Retd or the
        /// incentive values.
        /// </summary>
        public decimal ISSQN_A_Relh
        {
            get
            {
                return this.m_ISSQN_A_Relh.GetDecimal();
            }
            set
            {
                this.m_ISSQN_A_Relh.Value = value;
            }
        }
    }
}
