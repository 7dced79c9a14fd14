/*
 * Maps one row of the PisCofins1800 table onto typed properties through the TableAdapter base. For
 * an entity and a settings period it stores a real-estate incorporation text, two revenue amounts,
 * the payment base, rate, value and date, and a revenue code. Every column follows the same
 * pattern: a name constant, a label constant, a private TableAdapterField, and a public property
 * that reads through a typed getter and writes to Value. The two text columns use the
 * TableAdapterField overload that takes an integer in place of a DbType.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class PisCofins1800 : TableAdapter 
    {
        /// <summary>
        /// Single place the table name is defined; the parameterless constructor reads it from
        /// here.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1800";
        }

        /// <summary>
        /// Column names match the property names one for one, so code that builds queries can use
        /// FieldsName members rather than repeating literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string IncorporacaoImobiliaria = "IncorporacaoImobiliaria";
            public static readonly string ReceitaVendasUnidadesImobiliarias = "ReceitaVendasUnidadesImobiliarias";
            public static readonly string ReceitasFinanceirasVariacoesMonetarias = "ReceitasFinanceirasVariacoesMonetarias";
            public static readonly string BaseCalculoRecolhimento = "BaseCalculoRecolhimento";
            public static readonly string AliquotaRecolhimento = "AliquotaRecolhimento";
            public static readonly string ValorRecolhimento = "ValorRecolhimento";
            public static readonly string DataRecolhimento = "DataRecolhimento";
            public static readonly string CodigoReceita = "CodigoReceita";
        }

        /// <summary>
        /// Labels are paired with the names above only where both are passed to a
        /// TableAdapterField, so renaming one entry means updating that constructor call as well.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsSettingId = "Nº Configuração";
            public static readonly string IncorporacaoImobiliaria = "Incorporação Imobiliária";
            public static readonly string ReceitaVendasUnidadesImobiliarias = "Receita Vendas Unidades Imobiliárias";
            public static readonly string ReceitasFinanceirasVariacoesMonetarias = "Receitas Financeiras Variações Monetárias";
            public static readonly string BaseCalculoRecolhimento = "Base Cálculo Recolhimento";
            public static readonly string AliquotaRecolhimento = "Alíquota Recolhimento";
            public static readonly string ValorRecolhimento = "Valor Recolhimento";
            public static readonly string DataRecolhimento = "Data Recolhimento";
            public static readonly string CodigoReceita = "Código Receita";
        }

        /// <summary>
        /// Only Id uses the longer overload with 11, 0, true, true; the other fields pass just a
        /// name, a label and either a DbType or an integer.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        /// <summary>
        /// IncorporacaoImobiliaria and CodigoReceita use the integer overload (90 and 10) instead
        /// of a DbType, and their properties read back through GetString.
        /// </summary>
        private TableAdapterField _IncorporacaoImobiliaria = new TableAdapterField(FieldsName.IncorporacaoImobiliaria, FieldsDescription.IncorporacaoImobiliaria, 90);
        private TableAdapterField _ReceitaVendasUnidadesImobiliarias = new TableAdapterField(FieldsName.ReceitaVendasUnidadesImobiliarias, FieldsDescription.ReceitaVendasUnidadesImobiliarias, DbType.Decimal);
        private TableAdapterField _ReceitasFinanceirasVariacoesMonetarias = new TableAdapterField(FieldsName.ReceitasFinanceirasVariacoesMonetarias, FieldsDescription.ReceitasFinanceirasVariacoesMonetarias, DbType.Decimal);
        /// <summary>
        /// BaseCalculoRecolhimento, AliquotaRecolhimento and ValorRecolhimento are independent
        /// columns; no setter here derives ValorRecolhimento from base and rate, so callers must
        /// keep the three consistent.
        /// </summary>
        private TableAdapterField _BaseCalculoRecolhimento = new TableAdapterField(FieldsName.BaseCalculoRecolhimento, FieldsDescription.BaseCalculoRecolhimento, DbType.Decimal);
        private TableAdapterField _AliquotaRecolhimento = new TableAdapterField(FieldsName.AliquotaRecolhimento, FieldsDescription.AliquotaRecolhimento, DbType.Decimal);
        private TableAdapterField _ValorRecolhimento = new TableAdapterField(FieldsName.ValorRecolhimento, FieldsDescription.ValorRecolhimento, DbType.Decimal);
        /// <summary>
        /// DataRecolhimento is a DateTime column read back through GetDateTime.
        /// </summary>
        private TableAdapterField _DataRecolhimento = new TableAdapterField(FieldsName.DataRecolhimento, FieldsDescription.DataRecolhimento, DbType.DateTime);
        private TableAdapterField _CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 10);

        /// <summary>
        /// Passes Definition.TableName and false to the base; the field initializers above have
        /// already run by this point.
        /// </summary>
        public PisCofins1800() : base(PisCofins1800.Definition.TableName, false)
        {
        }
        /// <summary>
        /// Calls the parameterless constructor first so the instance is tied to its table name,
        /// then hands the source row to CopyBy.
        /// </summary>
        public PisCofins1800(PisCofins1800 pisCofins1800) : this()
        {
            base.CopyBy(pisCofins1800);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public int PisCofinsSettingId
        {
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }
        /// <summary>
        /// The setter passes the string to Value as given, with no length check or trimming in this
        /// class.
        /// </summary>
        public string IncorporacaoImobiliaria
        {
            get { return _IncorporacaoImobiliaria.GetString(); }
            set { _IncorporacaoImobiliaria.Value = value; }
        }
        public decimal ReceitaVendasUnidadesImobiliarias
        {
            get { return _ReceitaVendasUnidadesImobiliarias.GetDecimal(); }
            set { _ReceitaVendasUnidadesImobiliarias.Value = value; }
        }
        public decimal ReceitasFinanceirasVariacoesMonetarias
        {
            get { return _ReceitasFinanceirasVariacoesMonetarias.GetDecimal(); }
            set { _ReceitasFinanceirasVariacoesMonetarias.Value = value; }
        }
        /// <summary>
        /// The decimal getters all go through GetDecimal on their own field; none reads another
        /// column.
        /// </summary>
        public decimal BaseCalculoRecolhimento
        {
            get { return _BaseCalculoRecolhimento.GetDecimal(); }
            set { _BaseCalculoRecolhimento.Value = value; }
        }
        public decimal AliquotaRecolhimento
        {
            get { return _AliquotaRecolhimento.GetDecimal(); }
            set { _AliquotaRecolhimento.Value = value; }
        }
        public decimal ValorRecolhimento
        {
            get { return _ValorRecolhimento.GetDecimal(); }
            set { _ValorRecolhimento.Value = value; }
        }
        public DateTime DataRecolhimento
        {
            get { return _DataRecolhimento.GetDateTime(); }
            set { _DataRecolhimento.Value = value; }
        }
        /// <summary>
        /// CodigoReceita is stored as text, not a number, so any leading zeros in an assigned code
        /// are kept.
        /// </summary>
        public string CodigoReceita
        {
            get { return _CodigoReceita.GetString(); }
            set { _CodigoReceita.Value = value; }
        }

    }
}
