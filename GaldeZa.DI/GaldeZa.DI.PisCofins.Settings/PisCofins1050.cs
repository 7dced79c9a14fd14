using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Row adapter for the PisCofins1050 table. Each column appears four times: as a
    /// TableAdapterField, a FieldsName string, a FieldsDescription string and a property. Adding,
    /// removing or renaming a column means changing all four together.
    /// </summary>
    public class PisCofins1050 : TableAdapter
    {
        /// <summary>
        /// The table name comes from Definition.TableName, not from the class name, so it must
        /// match the database table exactly.
        /// </summary>
        public PisCofins1050()
            : base(Definition.TableName) {}

        /// <summary>
        /// Chaining to this() first hands the base its table name and runs every field initializer.
        /// The fields therefore exist before CopyBy fills them from the source row.
        /// </summary>
        public PisCofins1050(PisCofins1050 pisCofins1050)
            : this()
        {
            this.CopyBy(pisCofins1050);
        }

        #region Fields

        /// <summary>
        /// Id is the only field built with the longer argument list (11, 0, true, true); the
        /// summary on the Id property marks it as primary key and identity. The other Int32 columns
        /// use the three-argument form.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
                
        private TableAdapterField _DataReferenciaAjuste = new TableAdapterField(FieldsName.DataReferenciaAjuste, FieldsDescription.DataReferenciaAjuste, DbType.DateTime);
       
        private TableAdapterField _IndicadorNaturezaAjuste = new TableAdapterField(FieldsName.IndicadorNaturezaAjuste, FieldsDescription.IndicadorNaturezaAjuste, DbType.Int32);
        
        /// <summary>
        /// The 14 passed here matches the digit count of a CNPJ. A masked CNPJ, with dots, slash
        /// and dash, runs to 18 characters.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);

        /// <summary>
        /// The money columns of this table pass 18 and 2. The decimal columns of the credit and
        /// retention tables pass neither, so a new value column should follow the group it joins.
        /// </summary>
        private TableAdapterField _ValorTotalAjuste = new TableAdapterField(FieldsName.ValorTotalAjuste, FieldsDescription.ValorTotalAjuste, DbType.Decimal, 18, 2);

        /// <summary>
        /// The CST columns cover codes 01 to 09, 49 and 99 only. Nothing in this class keeps
        /// ValorTotalAjuste equal to their sum, so a caller that changes one side must update the
        /// other.
        /// </summary>
        private TableAdapterField _ValorAjusteCST01 = new TableAdapterField(FieldsName.ValorAjusteCST01, FieldsDescription.ValorAjusteCST01, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST02 = new TableAdapterField(FieldsName.ValorAjusteCST02, FieldsDescription.ValorAjusteCST02, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST03 = new TableAdapterField(FieldsName.ValorAjusteCST03, FieldsDescription.ValorAjusteCST03, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST04 = new TableAdapterField(FieldsName.ValorAjusteCST04, FieldsDescription.ValorAjusteCST04, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST05 = new TableAdapterField(FieldsName.ValorAjusteCST05, FieldsDescription.ValorAjusteCST05, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST06 = new TableAdapterField(FieldsName.ValorAjusteCST06, FieldsDescription.ValorAjusteCST06, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST07 = new TableAdapterField(FieldsName.ValorAjusteCST07, FieldsDescription.ValorAjusteCST07, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST08 = new TableAdapterField(FieldsName.ValorAjusteCST08, FieldsDescription.ValorAjusteCST08, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST09 = new TableAdapterField(FieldsName.ValorAjusteCST09, FieldsDescription.ValorAjusteCST09, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST49 = new TableAdapterField(FieldsName.ValorAjusteCST49, FieldsDescription.ValorAjusteCST49, DbType.Decimal, 18, 2);

        private TableAdapterField _ValorAjusteCST99 = new TableAdapterField(FieldsName.ValorAjusteCST99, FieldsDescription.ValorAjusteCST99, DbType.Decimal, 18, 2);
        
        private TableAdapterField _IndicadorApropriacao = new TableAdapterField(FieldsName.IndicadorApropriacao, FieldsDescription.IndicadorApropriacao, DbType.Int32);
        
        /// <summary>
        /// NumeroRecibo is declared with 80 and InformacaoComplementar with 255. The property
        /// setters pass text through unchanged and do not trim it to these lengths.
        /// </summary>
        private TableAdapterField _NumeroRecibo = new TableAdapterField(FieldsName.NumeroRecibo, FieldsDescription.NumeroRecibo, 80);

        private TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 255);

        /// <summary>
        /// Declared as Boolean, yet the property summary still allows a database null that the bool
        /// property cannot express.
        /// </summary>
        private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        #endregion

        #region Definition

        /// <summary>
        /// The nested structs only hold static strings and carry no instance data. The strings are
        /// static readonly rather than const, so they are read at run time and are not copied into
        /// other assemblies at compile time.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1050";
        }

        #endregion

        #region FieldsName

        /// <summary>
        /// These strings are the column names the fields above are bound to. Changing one changes
        /// which database column the field reads and writes, while the property keeps its name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string DataReferenciaAjuste = "DataReferenciaAjuste";
            public static readonly string IndicadorNaturezaAjuste = "IndicadorNaturezaAjuste";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string ValorTotalAjuste = "ValorTotalAjuste";
            public static readonly string ValorAjusteCST01 = "ValorAjusteCST01";
            public static readonly string ValorAjusteCST02 = "ValorAjusteCST02";
            public static readonly string ValorAjusteCST03 = "ValorAjusteCST03";
            public static readonly string ValorAjusteCST04 = "ValorAjusteCST04";
            public static readonly string ValorAjusteCST05 = "ValorAjusteCST05";
            public static readonly string ValorAjusteCST06 = "ValorAjusteCST06";
            public static readonly string ValorAjusteCST07 = "ValorAjusteCST07";
            public static readonly string ValorAjusteCST08 = "ValorAjusteCST08";
            public static readonly string ValorAjusteCST09 = "ValorAjusteCST09";
            public static readonly string ValorAjusteCST49 = "ValorAjusteCST49";
            public static readonly string ValorAjusteCST99 = "ValorAjusteCST99";
            public static readonly string IndicadorApropriacao = "IndicadorApropriacao";
            public static readonly string NumeroRecibo = "NumeroRecibo";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        #endregion

        #region FieldsDescription

        /// <summary>
        /// Labels are display text only and need not match FieldsName; Id is labelled "Nº", not
        /// "Id". PisCofinsSettingId is labelled differently here than in the credit and retention
        /// tables.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string DataReferenciaAjuste = "Data Referência Ajuste";
            public static readonly string IndicadorNaturezaAjuste = "Indicador Natureza Ajuste";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string ValorTotalAjuste = "Valor Total Ajuste";
            public static readonly string ValorAjusteCST01 = "Valor Ajuste CST 01";
            public static readonly string ValorAjusteCST02 = "Valor Ajuste CST 02";
            public static readonly string ValorAjusteCST03 = "Valor Ajuste CST 03";
            public static readonly string ValorAjusteCST04 = "Valor Ajuste CST 04";
            public static readonly string ValorAjusteCST05 = "Valor Ajuste CST 05";
            public static readonly string ValorAjusteCST06 = "Valor Ajuste CST 06";
            public static readonly string ValorAjusteCST07 = "Valor Ajuste CST 07";
            public static readonly string ValorAjusteCST08 = "Valor Ajuste CST 08";
            public static readonly string ValorAjusteCST09 = "Valor Ajuste CST 09";
            public static readonly string ValorAjusteCST49 = "Valor Ajuste CST 49";
            public static readonly string ValorAjusteCST99 = "Valor Ajuste CST 99";
            public static readonly string IndicadorApropriacao = "Indicador Apropriação";
            public static readonly string NumeroRecibo = "Numero Recibo";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id, Type: Int32, Default: 0, Primary: True, Identity: True
        /// </summary>
        public int Id
        {
            // GetInt32 yields a plain int, so this property cannot represent the database null the
            // summary allows.
            get { return _Id.GetInt32(); }
            // The setter assigns Value directly, with no range or null check.
            set { _Id.Value = value; }
        }

        /// <summary>
        /// EntidadeId, Type: Int32, Default: 0, Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        /// <summary>
        /// PisCofinsSettingId, Type: Int32, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int PisCofinsSettingId
        {
            // A non-nullable int, although the summary gives no default and allows a database
            // null.
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }        

        /// <summary>
        /// DataReferenciaAjuste, Type: DateTime, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public DateTime DataReferenciaAjuste
        {
            // A DateTime cannot be null, so a missing date reaches callers as whatever GetDateTime
            // returns for it.
            get { return _DataReferenciaAjuste.GetDateTime(); }
            set { _DataReferenciaAjuste.Value = value; }
        }

        /// <summary>
        /// IndicadorNaturezaAjuste, Type: Int32, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int IndicadorNaturezaAjuste
        {
            get { return _IndicadorNaturezaAjuste.GetInt32(); }
            set { _IndicadorNaturezaAjuste.Value = value; }
        }

        /// <summary>
        /// CNPJ, Type: String, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public string CNPJ
        {
            // The value is stored as given; the setter neither strips a mask nor checks the
            // 14-character length.
            get { return _CNPJ.GetString(); }
            set { _CNPJ.Value = value; }
        }

        /// <summary>
        /// ValorTotalAjuste, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorTotalAjuste
        {
            // Stored independently of the CST columns below; no total is computed on get or set.
            get { return _ValorTotalAjuste.GetDecimal(); }
            set { _ValorTotalAjuste.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST01, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST01
        {
            get { return _ValorAjusteCST01.GetDecimal(); }
            set { _ValorAjusteCST01.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST02, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST02
        {
            get { return _ValorAjusteCST02.GetDecimal(); }
            set { _ValorAjusteCST02.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST03, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST03
        {
            get { return _ValorAjusteCST03.GetDecimal(); }
            set { _ValorAjusteCST03.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST04, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST04
        {
            get { return _ValorAjusteCST04.GetDecimal(); }
            set { _ValorAjusteCST04.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST05, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST05
        {
            get { return _ValorAjusteCST05.GetDecimal(); }
            set { _ValorAjusteCST05.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST06, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST06
        {
            get { return _ValorAjusteCST06.GetDecimal(); }
            set { _ValorAjusteCST06.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST07, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST07
        {
            get { return _ValorAjusteCST07.GetDecimal(); }
            set { _ValorAjusteCST07.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST08, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST08
        {
            get { return _ValorAjusteCST08.GetDecimal(); }
            set { _ValorAjusteCST08.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST09, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST09
        {
            get { return _ValorAjusteCST09.GetDecimal(); }
            set { _ValorAjusteCST09.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST49, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST49
        {
            get { return _ValorAjusteCST49.GetDecimal(); }
            set { _ValorAjusteCST49.Value = value; }
        }

        /// <summary>
        /// ValorAjusteCST99, Type: Decimal, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public decimal ValorAjusteCST99
        {
            get { return _ValorAjusteCST99.GetDecimal(); }
            set { _ValorAjusteCST99.Value = value; }
        }

        /// <summary>
        /// IndicadorApropriacao, Type: Int32, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public int IndicadorApropriacao
        {
            // A plain int code; the setter accepts any integer, with no check against a fixed
            // list.
            get { return _IndicadorApropriacao.GetInt32(); }
            set { _IndicadorApropriacao.Value = value; }
        }

        /// <summary>
        /// NumeroRecibo, Type: String, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public string NumeroRecibo
        {
            get { return _NumeroRecibo.GetString(); }
            set { _NumeroRecibo.Value = value; }
        }

        /// <summary>
        /// InformacaoComplementar, Type: String, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public string InformacaoComplementar
        {
            get { return _InformacaoComplementar.GetString(); }
            set { _InformacaoComplementar.Value = value; }
        }

        /// <summary>
        /// GeradoAutomatico, Type: Boolean, Default: , Primary: False, Identity: False, Required: False, AllowDBNull: True
        /// </summary>
        public bool GeradoAutomatico
        {
            // GetBool returns a plain bool, so a null column cannot be told apart from a stored
            // value here.
            get { return _GeradoAutomatico.GetBool(); }
            set { _GeradoAutomatico.Value = value; }
        }

        #endregion
    }
}
