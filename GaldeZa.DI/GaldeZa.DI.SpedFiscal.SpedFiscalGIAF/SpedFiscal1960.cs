/*
 * Maps one row of the SpedFiscal1960 table to a typed object. Each column is held in a private
 * TableAdapterField built from a matching pair of entries in FieldsName and FieldsDescription.
 * Each public property reads its field through a typed getter such as GetDecimal and writes it
 * through the field's Value. The class has no query or save logic of its own; it only hands the
 * table name from Definition to the TableAdapter base. The parameterless constructor starts every
 * Decimal column at zero, while the copy constructor fills the instance from another one through
 * CopyBy.
 */
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.DI;

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    /// <summary>
    /// Código: 1960 - Tabela Demonstrativo do crédito do ICMS relativo às saídas para as empresas do Art. 4° da Lei 12.431/2007
    /// Sigla: SPEDFISCAL1960
    /// </summary>
    public class SpedFiscal1960 : TableAdapter
    {

        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true and true; what they mean
        /// is decided by TableAdapterField. Instance field initializers like these run before the
        /// base constructor call. So every field already exists when base(Definition.TableName,
        /// false) executes and when the constructor body writes through the properties.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EntidadeId, like PeriodoApuracaoId, is a plain Int32 field that the constructor never
        /// assigns. It keeps whatever value TableAdapterField starts with until a caller sets it.
        /// </summary>
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The column is declared as DbType.Date, but the property exposes a full DateTime through
        /// GetDateTime. This class passes whatever the setter receives straight to the field's
        /// Value, time part included.
        /// </summary>
        private TableAdapterField _DataLancamento = new TableAdapterField(FieldsName.DataLancamento, FieldsDescription.DataLancamento, DbType.Date);
        /// <summary>
        /// Text columns use the constructor overload that takes a number in place of a DbType:
        /// IndicadorSubApuracao passes 10 and CodInfAdicional passes 30. The constructor gives
        /// neither of them a starting value.
        /// </summary>
        private TableAdapterField _IndicadorSubApuracao = new TableAdapterField(FieldsName.IndicadorSubApuracao, FieldsDescription.IndicadorSubApuracao, 10);
        /// <summary>
        /// From here through _SaldoDevedorICMSAposDeducoes every column is DbType.Decimal. The
        /// parameterless constructor resets each of these eleven to decimal.Zero, so a row built
        /// that way starts with explicit zeros in all of them.
        /// </summary>
        private TableAdapterField _PercentualCreditoPresumido = new TableAdapterField(FieldsName.PercentualCreditoPresumido, FieldsDescription.PercentualCreditoPresumido, DbType.Decimal);
        private TableAdapterField _SaidasNaoIncentivadasPI = new TableAdapterField(FieldsName.SaidasNaoIncentivadasPI, FieldsDescription.SaidasNaoIncentivadasPI, DbType.Decimal);
        private TableAdapterField _SaidasIncentivadasPI = new TableAdapterField(FieldsName.SaidasIncentivadasPI, FieldsDescription.SaidasIncentivadasPI, DbType.Decimal);
        private TableAdapterField _SaidasIncentivadasPIParaForaNordeste = new TableAdapterField(FieldsName.SaidasIncentivadasPIParaForaNordeste, FieldsDescription.SaidasIncentivadasPIParaForaNordeste, DbType.Decimal);
        /// <summary>
        /// The balance columns are stored exactly as assigned. This class never derives
        /// SaldoDevedorICMSRelativoFaixaIncentivadaPI, the balance after the out-of-region credit,
        /// or SaldoDevedorICMSAposDeducoes from the other amounts, so a caller that changes one
        /// input must also set the dependent balances itself.
        /// </summary>
        private TableAdapterField _SaldoDevedorICMSAntesDeducoesIncentivo = new TableAdapterField(FieldsName.SaldoDevedorICMSAntesDeducoesIncentivo, FieldsDescription.SaldoDevedorICMSAntesDeducoesIncentivo, DbType.Decimal);
        private TableAdapterField _SaldoDevedorICMSRelativoFaixaIncentivadaPI = new TableAdapterField(FieldsName.SaldoDevedorICMSRelativoFaixaIncentivadaPI, FieldsDescription.SaldoDevedorICMSRelativoFaixaIncentivadaPI, DbType.Decimal);
        private TableAdapterField _CreditoPresumidoSaidasIncentivadasPIForaNordeste = new TableAdapterField(FieldsName.CreditoPresumidoSaidasIncentivadasPIForaNordeste, FieldsDescription.CreditoPresumidoSaidasIncentivadasPIForaNordeste, DbType.Decimal);
        private TableAdapterField _SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste = new TableAdapterField(FieldsName.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste, FieldsDescription.SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste, DbType.Decimal);
        private TableAdapterField _CreditoPresumido = new TableAdapterField(FieldsName.CreditoPresumido, FieldsDescription.CreditoPresumido, DbType.Decimal);
        private TableAdapterField _DeducaoIncentivoIndustria = new TableAdapterField(FieldsName.DeducaoIncentivoIndustria, FieldsDescription.DeducaoIncentivoIndustria, DbType.Decimal);
        private TableAdapterField _SaldoDevedorICMSAposDeducoes = new TableAdapterField(FieldsName.SaldoDevedorICMSAposDeducoes, FieldsDescription.SaldoDevedorICMSAposDeducoes, DbType.Decimal);
        private TableAdapterField _PeriodoApuracaoId = new TableAdapterField(FieldsName.PeriodoApuracaoId, FieldsDescription.PeriodoApuracaoId, DbType.Int32);
        private TableAdapterField _CodInfAdicional = new TableAdapterField(FieldsName.CodInfAdicional, FieldsDescription.CodInfAdicional, 30);

        /// <summary>
        /// The table name is spelled only here in this class, and it reaches the base solely
        /// through the parameterless constructor's base call. Changing this one string changes the
        /// table that every instance built that way is bound to.
        /// </summary>
        public struct Definition { public static readonly string TableName = "SpedFiscal1960"; }
        /// <summary>
        /// A struct is used only as a holder of static readonly strings; it is never instantiated
        /// for its data. Each string is the name given to the matching TableAdapterField, and other
        /// classes can use these members to name a column, as SpedFiscal1970 does with
        /// SpedFiscal1975.FieldsName.Registro1970Id.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Every value equals its member name, so the column name, the FieldsName member and
            /// the property share one spelling. Keep them aligned when adding a column.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataLancamento = "DataLancamento";
            public static readonly string IndicadorSubApuracao = "IndicadorSubApuracao";
            public static readonly string PercentualCreditoPresumido = "PercentualCreditoPresumido";
            public static readonly string SaidasNaoIncentivadasPI = "SaidasNaoIncentivadasPI";
            public static readonly string SaidasIncentivadasPI = "SaidasIncentivadasPI";
            public static readonly string SaidasIncentivadasPIParaForaNordeste = "SaidasIncentivadasPIParaForaNordeste";
            public static readonly string SaldoDevedorICMSAntesDeducoesIncentivo = "SaldoDevedorICMSAntesDeducoesIncentivo";
            public static readonly string SaldoDevedorICMSRelativoFaixaIncentivadaPI = "SaldoDevedorICMSRelativoFaixaIncentivadaPI";
            public static readonly string CreditoPresumidoSaidasIncentivadasPIForaNordeste = "CreditoPresumidoSaidasIncentivadasPIForaNordeste";
            public static readonly string SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste = "SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste";
            public static readonly string CreditoPresumido = "CreditoPresumido";
            public static readonly string DeducaoIncentivoIndustria = "DeducaoIncentivoIndustria";
            public static readonly string SaldoDevedorICMSAposDeducoes = "SaldoDevedorICMSAposDeducoes";
            public static readonly string PeriodoApuracaoId = "PeriodoApuracaoId";
            public static readonly string CodInfAdicional = "CodInfAdicional";

        }

        /// <summary>
        /// Display labels, passed as the second argument of each TableAdapterField. They are text
        /// only and need not match the property summaries: DataLancamento's label here has no
        /// accent, while its summary does.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataLancamento = "Data Lancamento";
            public static readonly string IndicadorSubApuracao = "Indicador Sub-apuração Tipo Benefício";
            public static readonly string PercentualCreditoPresumido = "Percentual Crédito Presumido";
            public static readonly string SaidasNaoIncentivadasPI = "Saídas Não Incentivadas de PI ";
            public static readonly string SaidasIncentivadasPI = "Saidas Incentivadas PI";
            public static readonly string SaidasIncentivadasPIParaForaNordeste = "Saídas Incentivadas PI Fora do Nordeste";
            public static readonly string SaldoDevedorICMSAntesDeducoesIncentivo = "Saldo Devedor ICMS Antes Das Deduções do Incentivo";
            public static readonly string SaldoDevedorICMSRelativoFaixaIncentivadaPI = "Saldo Devedor ICMS Relativo Faixa Incentivada PI";
            public static readonly string CreditoPresumidoSaidasIncentivadasPIForaNordeste = "Crédito Presumido Saídas Incentivadas de PI para Fora do Nordeste";
            public static readonly string SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste = "Saldo Devedor Á Faixa Incentivada PI Após Crédito Presumido Saídas Fora do Nordeste";
            public static readonly string CreditoPresumido = "Credito Presumido";
            public static readonly string DeducaoIncentivoIndustria = "Deducao Incentivo Industria";
            public static readonly string SaldoDevedorICMSAposDeducoes = "Saldo Devedor ICMS Após Deducoes";
            public static readonly string PeriodoApuracaoId = "Nº Periodo Apuração";
            public static readonly string CodInfAdicional = "Cod Inf Adicional";
        }

        /// <summary>
        /// Calls the base with the table name and false, then zeroes the Decimal columns through
        /// the property setters, which write to each field's Value. ID, EntidadeId, DataLancamento,
        /// PeriodoApuracaoId and both string columns are left for the caller to assign.
        /// </summary>
        public SpedFiscal1960() : base(Definition.TableName, false)
        {
            // Each line writes a separate field, and no value here is computed from another. The
            // order of these eleven assignments therefore has no effect on the result.
            PercentualCreditoPresumido = decimal.Zero;
            SaidasNaoIncentivadasPI = decimal.Zero;
            SaidasIncentivadasPI = decimal.Zero;
            SaidasIncentivadasPIParaForaNordeste = decimal.Zero;
            SaldoDevedorICMSAntesDeducoesIncentivo = decimal.Zero;
            SaldoDevedorICMSRelativoFaixaIncentivadaPI = decimal.Zero;
            SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste = decimal.Zero;
            CreditoPresumidoSaidasIncentivadasPIForaNordeste = decimal.Zero;
            CreditoPresumido = decimal.Zero;
            DeducaoIncentivoIndustria = decimal.Zero;
            SaldoDevedorICMSAposDeducoes = decimal.Zero;
        }

        /// <summary>
        /// This copy constructor has no base(...) clause, so it runs the base's parameterless
        /// constructor, not base(Definition.TableName, false), and it skips the zeroing above.
        /// Field initializers still run, and CopyBy&lt;SpedFiscal1960&gt; then supplies the values
        /// from spedFiscal1960.
        /// </summary>
        public SpedFiscal1960(SpedFiscal1960 spedFiscal1960)
        {
            // The argument is passed on without a null check; what happens with null is decided by
            // CopyBy in the base.
            CopyBy<SpedFiscal1960>(spedFiscal1960);
        }


        /// <summary>
        ///  ID <para/>
        /// ID
        /// </summary>
        public Int32 ID { get => _ID.GetInt32(); set => _ID.Value = value; }


        /// <summary>
        ///  EntidadeId <para/>
        /// Entidade
        /// </summary>
        public Int32 EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }


        /// <summary>
        ///  DataLancamento <para/>
        /// Data de Lançamento 
        /// </summary>
        public DateTime DataLancamento { get => _DataLancamento.GetDateTime(); set => _DataLancamento.Value = value; }


        /// <summary>
        ///  IndicadorSubApuracao <para/>
        /// Indicador Sub-apuração Tipo Benefício
        /// </summary>
        public String IndicadorSubApuracao { get => _IndicadorSubApuracao.GetString(); set => _IndicadorSubApuracao.Value = value; }


        /// <summary>
        ///  PercentualCreditoPresumido <para/>
        /// Percentual Crédito Presumido
        /// </summary>
        public Decimal PercentualCreditoPresumido { get => _PercentualCreditoPresumido.GetDecimal(); set => _PercentualCreditoPresumido.Value = value; }


        /// <summary>
        ///  SaidasNaoIncentivadasPI <para/>
        /// Saídas Não Incentivadas PI
        /// </summary>
        public Decimal SaidasNaoIncentivadasPI { get => _SaidasNaoIncentivadasPI.GetDecimal(); set => _SaidasNaoIncentivadasPI.Value = value; }


        /// <summary>
        ///  SaidasIncentivadasPI <para/>
        /// Saídas Incentivadas PI 
        /// </summary>
        public Decimal SaidasIncentivadasPI { get => _SaidasIncentivadasPI.GetDecimal(); set => _SaidasIncentivadasPI.Value = value; }


        /// <summary>
        ///  SaidasIncentivadasPIParaForaNordeste <para/>
        /// Saídas Incentivadas PI para Fora do Nordeste
        /// </summary>
        public Decimal SaidasIncentivadasPIParaForaNordeste { get => _SaidasIncentivadasPIParaForaNordeste.GetDecimal(); set => _SaidasIncentivadasPIParaForaNordeste.Value = value; }


        /// <summary>
        ///  SaldoDevedorICMSAntesDeducoesIncentivo <para/>
        /// Saldo Devedor de ICMS Antes das Deduções Incentivo
        /// </summary>
        public Decimal SaldoDevedorICMSAntesDeducoesIncentivo { get => _SaldoDevedorICMSAntesDeducoesIncentivo.GetDecimal(); set => _SaldoDevedorICMSAntesDeducoesIncentivo.Value = value; }


        /// <summary>
        ///  SaldoDevedorICMSRelativoFaixaIncentivadaPI <para/>
        /// Saldo Devedor do ICMS Relativo à Faixa Incentivada PI
        /// </summary>
        public Decimal SaldoDevedorICMSRelativoFaixaIncentivadaPI { get => _SaldoDevedorICMSRelativoFaixaIncentivadaPI.GetDecimal(); set => _SaldoDevedorICMSRelativoFaixaIncentivadaPI.Value = value; }


        /// <summary>
        ///  CreditoPresumidoSaidasIncentivadasPIForaNordeste <para/>
        /// Crédito Presumido das Saídas Incentivadas PI para Fora do Nordeste
        /// </summary>
        public Decimal CreditoPresumidoSaidasIncentivadasPIForaNordeste { get => _CreditoPresumidoSaidasIncentivadasPIForaNordeste.GetDecimal(); set => _CreditoPresumidoSaidasIncentivadasPIForaNordeste.Value = value; }


        /// <summary>
        ///  SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste <para/>
        /// Saldo Devedor da Faixa Incentivada do PI Após Crédito das Saídas para Fora do Nordeste
        /// </summary>
        public Decimal SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste { get => _SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste.GetDecimal(); set => _SaldoDevedorFaixaIncentivadaPIAposCreditoPresumidoSaidasForaNordeste.Value = value; }


        /// <summary>
        ///  CreditoPresumido <para/>
        /// Crédito Presumido das Saídas Incentivadas PI
        /// </summary>
        public Decimal CreditoPresumido { get => _CreditoPresumido.GetDecimal(); set => _CreditoPresumido.Value = value; }


        /// <summary>
        ///  DeducaoIncentivoIndustria <para/>
        /// Dedução do Incentivo da Indústria
        /// </summary>
        public Decimal DeducaoIncentivoIndustria { get => _DeducaoIncentivoIndustria.GetDecimal(); set => _DeducaoIncentivoIndustria.Value = value; }


        /// <summary>
        ///  SaldoDevedorICMSAposDeducoes <para/>
        /// Saldo Devedor do ICMS Após as Deduções
        /// </summary>
        public Decimal SaldoDevedorICMSAposDeducoes { get => _SaldoDevedorICMSAposDeducoes.GetDecimal(); set => _SaldoDevedorICMSAposDeducoes.Value = value; }


        /// <summary>
        ///  PeriodoApuracaoId <para/>
        /// Nº Periodo Apuração
        /// </summary>
        public Int32 PeriodoApuracaoId { get => _PeriodoApuracaoId.GetInt32(); set => _PeriodoApuracaoId.Value = value; }


        /// <summary>
        ///  CodInfAdicional <para/>
        /// Cod Inf Adicional
        /// </summary>
        public String CodInfAdicional { get => _CodInfAdicional.GetString(); set => _CodInfAdicional.Value = value; }

    }

}
