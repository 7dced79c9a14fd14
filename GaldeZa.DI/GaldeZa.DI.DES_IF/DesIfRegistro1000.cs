/*
 * Maps one row of DesIfRegistro1000 to a typed object on Obberel.DI.TableAdapter, in the same
 * shape as DesIfRegistro0440. There is one private TableAdapterField per column, built from
 * FieldsName, FieldsDescription and a DbType or an integer size. Properties read through the
 * fields' typed getters and write through Value. The constructor hands the table name to the base
 * class, and the copy constructor copies another instance through CopyBy after that setup.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfRegistro1000 : Obberel.DI.TableAdapter 
    {
        /// <summary>
        /// Key column. It alone passes a size of 11, a boxed default of 0 and two true flags to
        /// TableAdapterField, which decides what the flags mean.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, (object)0, true, true);
        /// <summary>
        /// Int32 period id with no size, default or flags.
        /// </summary>
        private Obberel.DI.TableAdapterField m_DesIfPeriodoId = new Obberel.DI.TableAdapterField(FieldsName.DesIfPeriodoId, FieldsDescription.DesIfPeriodoId, System.Data.DbType.Int32);
        /// <summary>
        /// String column of size 14. An int third argument selects the size-taking constructor
        /// instead of a DbType one.
        /// </summary>
        private Obberel.DI.TableAdapterField m_CNPJ_Ctbl = new Obberel.DI.TableAdapterField(FieldsName.CNPJ_Ctbl, FieldsDescription.CNPJ_Ctbl, 14);
        private Obberel.DI.TableAdapterField m_Cod_Munc_Ctbl = new Obberel.DI.TableAdapterField(FieldsName.Cod_Munc_Ctbl, FieldsDescription.Cod_Munc_Ctbl, 20);
        /// <summary>
        /// Entry identifier kept as text of size 50, the widest field in this class except the
        /// 255-character history.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Idto_Lanc = new Obberel.DI.TableAdapterField(FieldsName.Idto_Lanc, FieldsDescription.Idto_Lanc, 50);
        /// <summary>
        /// The only DateTime column in this class. Its property reads it back with GetDateTime.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Dat_Lanc = new Obberel.DI.TableAdapterField(FieldsName.Dat_Lanc, FieldsDescription.Dat_Lanc, System.Data.DbType.DateTime);
        /// <summary>
        /// Amount column given only as Decimal, with no size or scale passed.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Valr_Prda_Lanc = new Obberel.DI.TableAdapterField(FieldsName.Valr_Prda_Lanc, FieldsDescription.Valr_Prda_Lanc, System.Data.DbType.Decimal);
        private Obberel.DI.TableAdapterField m_Sub_Titu = new Obberel.DI.TableAdapterField(FieldsName.Sub_Titu, FieldsDescription.Sub_Titu, 30);
        /// <summary>
        /// Entry type kept as text of size 10. No set of allowed values is enforced here.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Tipo_Prda = new Obberel.DI.TableAdapterField(FieldsName.Tipo_Prda, FieldsDescription.Tipo_Prda, 10);
        private Obberel.DI.TableAdapterField m_Cod_Evto = new Obberel.DI.TableAdapterField(FieldsName.Cod_Evto, FieldsDescription.Cod_Evto, 20);
        private Obberel.DI.TableAdapterField m_Munc_Vinc = new Obberel.DI.TableAdapterField(FieldsName.Munc_Vinc, FieldsDescription.Munc_Vinc, 20);
        /// <summary>
        /// Free-text history of size 255.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Hist_Prda = new Obberel.DI.TableAdapterField(FieldsName.Hist_Prda, FieldsDescription.Hist_Prda, 255);
        /// <summary>
        /// Table name passed to the base constructor. It is a static readonly field in a struct
        /// that is never instantiated here.
        /// </summary>
        public struct Definition
        {
            
            public static readonly string TableName = "DesIfRegistro1000";
        }
        
        /// <summary>
        /// Column names; each string equals the matching property name.
        /// </summary>
        public struct FieldsName
        {
            
            public static readonly string Id = "Id";
            
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            
            public static readonly string CNPJ_Ctbl = "CNPJ_Ctbl";
            
            public static readonly string Cod_Munc_Ctbl = "Cod_Munc_Ctbl";
            
            public static readonly string Idto_Lanc = "Idto_Lanc";
            
            public static readonly string Dat_Lanc = "Dat_Lanc";
            
            public static readonly string Valr_Prda_Lanc = "Valr_Prda_Lanc";
            
            public static readonly string Sub_Titu = "Sub_Titu";
            
            public static readonly string Tipo_Prda = "Tipo_Prda";
            
            public static readonly string Cod_Evto = "Cod_Evto";
            
            public static readonly string Munc_Vinc = "Munc_Vinc";
            
            public static readonly string Hist_Prda = "Hist_Prda";
        }
        
        /// <summary>
        /// Labels passed as the second argument of each field. For Id and DesIfPeriodoId, the label
        /// equals the name.
        /// </summary>
        public struct FieldsDescription
        {
            
            public static readonly string Id = "Id";
            
            public static readonly string DesIfPeriodoId = "DesIfPeriodoId";
            
            public static readonly string CNPJ_Ctbl = "CNPJ Lancamento";
            
            public static readonly string Cod_Munc_Ctbl = "Código Municipio";
            
            public static readonly string Idto_Lanc = "Número Lancamento";
            
            public static readonly string Dat_Lanc = "Data de Lançamento";
            
            public static readonly string Valr_Prda_Lanc = "Valor da partida do lançamento";
            
            public static readonly string Sub_Titu = "Código Subtitulo PGCC Interno";
            
            public static readonly string Tipo_Prda = "Tipo de Partida";
            
            public static readonly string Cod_Evto = "Codigo do Evento";
            
            public static readonly string Munc_Vinc = "Código Municipio Correntista Instituição";
            
            public static readonly string Hist_Prda = "Descrição Detalhada da Operação";
        }
        
        /// <summary>
        /// Passes the table name and false to TableAdapter, after the field initializers above have
        /// already run.
        /// </summary>
        public DesIfRegistro1000() : 
                base(Definition.TableName, false)
        {
        }
        
        /// <summary>
        /// Runs this() first so the table name is set, then CopyBy takes values from movimento.
        /// Null handling is left to the base class.
        /// </summary>
        public DesIfRegistro1000(DesIfRegistro1000 movimento) : 
                this()
        {
            base.CopyBy(movimento);
        }
        
        /// <summary>
        /// Same pattern for every property: the getter converts through a typed accessor, and the
        /// setter boxes the value into Value.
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
        
        public string CNPJ_Ctbl
        {
            get
            {
                return this.m_CNPJ_Ctbl.GetString();
            }
            set
            {
                this.m_CNPJ_Ctbl.Value = value;
            }
        }
        
        public string Cod_Munc_Ctbl
        {
            get
            {
                return this.m_Cod_Munc_Ctbl.GetString();
            }
            set
            {
                this.m_Cod_Munc_Ctbl.Value = value;
            }
        }
        
        public string Idto_Lanc
        {
            get
            {
                return this.m_Idto_Lanc.GetString();
            }
            set
            {
                this.m_Idto_Lanc.Value = value;
            }
        }
        
        /// <summary>
        /// Setter boxes the DateTime into Value. What GetDateTime returns when nothing was stored
        /// is decided by TableAdapterField.
        /// </summary>
        public System.DateTime Dat_Lanc
        {
            get
            {
                return this.m_Dat_Lanc.GetDateTime();
            }
            set
            {
                this.m_Dat_Lanc.Value = value;
            }
        }
        
        /// <summary>
        /// Stored as given; its sign and type of entry are not checked against Tipo_Prda.
        /// </summary>
        public decimal Valr_Prda_Lanc
        {
            get
            {
                return this.m_Valr_Prda_Lanc.GetDecimal();
            }
            set
            {
                this.m_Valr_Prda_Lanc.Value = value;
            }
        }
        
        public string Sub_Titu
        {
            get
            {
                return this.m_Sub_Titu.GetString();
            }
            set
            {
                this.m_Sub_Titu.Value = value;
            }
        }
        
        public string Tipo_Prda
        {
            get
            {
                return this.m_Tipo_Prda.GetString();
            }
            set
            {
                this.m_Tipo_Prda.Value = value;
            }
        }
        
        public string Cod_Evto
        {
            get
            {
                return this.m_Cod_Evto.GetString();
            }
            set
            {
                this.m_Cod_Evto.Value = value;
            }
        }
        
        public string Munc_Vinc
        {
            get
            {
                return this.m_Munc_Vinc.GetString();
            }
            set
            {
                this.m_Munc_Vinc.Value = value;
            }
        }
        
        /// <summary>
        /// Last column. The 255 size set above is not checked in this setter.
        /// </summary>
        public string Hist_Prda
        {
            get
            {
                return this.m_Hist_Prda.GetString();
            }
            set
            {
                this.m_Hist_Prda.Value = value;
            }
        }
    }
}
