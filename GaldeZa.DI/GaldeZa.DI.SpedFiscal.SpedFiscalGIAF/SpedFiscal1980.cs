/*
 * Maps one row of the SpedFiscal1980 table onto typed properties, with the same layout as
 * SpedFiscal1975. Private TableAdapterField objects hold each column's name, label and type, and
 * public properties read them through typed getters and write them through Value. The
 * parameterless constructor passes Definition.TableName to the TableAdapter base and sets the
 * twelve decimal amounts to 0. It leaves ID, EntidadeId, DataLancamento, IndicadorSubApuracao and
 * PeriodoApuracaoId as the fields start. The copy constructor instead takes the values from
 * another instance through CopyBy.
 */
#region using

using Obberel.DI;
using System;
using System.Data;
using System.Text;
using System.Xml.Serialization;

#endregion using

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    /// <summary>
    /// One instance stands for one record; the class keeps its state only in the TableAdapterField
    /// objects below, not in plain backing fields.
    /// </summary>
    public class SpedFiscal1980 : TableAdapter
    {

        #region Campos
        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true, true; the other fields
        /// pass name, description and either a DbType or, for IndicadorSubApuracao, an integer.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataLancamento = new TableAdapterField(FieldsName.DataLancamento, FieldsDescription.DataLancamento, DbType.Date);
        /// <summary>
        /// Built with the integer 10 in place of a DbType, so a different TableAdapterField
        /// constructor overload is used; it is the only field read back through GetString.
        /// </summary>
        private TableAdapterField _IndicadorSubApuracao = new TableAdapterField(FieldsName.IndicadorSubApuracao, FieldsDescription.IndicadorSubApuracao, 10);
        /// <summary>
        /// This and the next eleven fields, through _IndiceRecolhimentoCentralDistribuicao, are
        /// exactly the twelve decimals that the parameterless constructor sets to 0.
        /// </summary>
        private TableAdapterField _EntradasPercentualIncentivo = new TableAdapterField(FieldsName.EntradasPercentualIncentivo, FieldsDescription.EntradasPercentualIncentivo, DbType.Decimal);
        private TableAdapterField _EntradasNaoIncentivadasPI = new TableAdapterField(FieldsName.EntradasNaoIncentivadasPI, FieldsDescription.EntradasNaoIncentivadasPI, DbType.Decimal);
        private TableAdapterField _EntradasIncentivadasPI = new TableAdapterField(FieldsName.EntradasIncentivadasPI, FieldsDescription.EntradasIncentivadasPI, DbType.Decimal);
        private TableAdapterField _SaidasPercentualIncentivo = new TableAdapterField(FieldsName.SaidasPercentualIncentivo, FieldsDescription.SaidasPercentualIncentivo, DbType.Decimal);
        private TableAdapterField _SaidasNaoIncentivadasPI = new TableAdapterField(FieldsName.SaidasNaoIncentivadasPI, FieldsDescription.SaidasNaoIncentivadasPI, DbType.Decimal);
        private TableAdapterField _SaidasIncentivadasPI = new TableAdapterField(FieldsName.SaidasIncentivadasPI, FieldsDescription.SaidasIncentivadasPI, DbType.Decimal);
        /// <summary>
        /// The longest name in the table; its FieldsDescription label is a shortened form, so
        /// lookups by label and by name give different strings.
        /// </summary>
        private TableAdapterField _SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados = new TableAdapterField(FieldsName.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados, FieldsDescription.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados, DbType.Decimal);
        private TableAdapterField _CreditoPresumidoEntradasIncentivadasPI = new TableAdapterField(FieldsName.CreditoPresumidoEntradasIncentivadasPI, FieldsDescription.CreditoPresumidoEntradasIncentivadasPI, DbType.Decimal);
        private TableAdapterField _CreditoPresumidoSaidasIncentivadasPI = new TableAdapterField(FieldsName.CreditoPresumidoSaidasIncentivadasPI, FieldsDescription.CreditoPresumidoSaidasIncentivadasPI, DbType.Decimal);
        private TableAdapterField _DeducaoIncentivoCentralDistribuicaoEntradasSaidas = new TableAdapterField(FieldsName.DeducaoIncentivoCentralDistribuicaoEntradasSaidas, FieldsDescription.DeducaoIncentivoCentralDistribuicaoEntradasSaidas, DbType.Decimal);
        /// <summary>
        /// Paired with the field at the line above _CreditoPresumidoEntradasIncentivadasPI by
        /// label: one is described as the balance before the incentive deductions, this one as the
        /// balance after them.
        /// </summary>
        private TableAdapterField _SaldoDevedorICMSDeducoesIncentivo = new TableAdapterField(FieldsName.SaldoDevedorICMSDeducoesIncentivo, FieldsDescription.SaldoDevedorICMSDeducoesIncentivo, DbType.Decimal);
        private TableAdapterField _IndiceRecolhimentoCentralDistribuicao = new TableAdapterField(FieldsName.IndiceRecolhimentoCentralDistribuicao, FieldsDescription.IndiceRecolhimentoCentralDistribuicao, DbType.Decimal);
        /// <summary>
        /// An integer key with no default set in either constructor, so after the parameterless
        /// constructor it holds whatever the field starts with.
        /// </summary>
        private TableAdapterField _PeriodoApuracaoId = new TableAdapterField(FieldsName.PeriodoApuracaoId, FieldsDescription.PeriodoApuracaoId, DbType.Int32);
        #endregion
        /// <summary>
        /// The twelve assignments run after every field initializer, so each setter writes into an
        /// already built TableAdapterField. The order of the assignments does not matter, since no
        /// setter reads another field.
        /// </summary>
        public SpedFiscal1980() : base(SpedFiscal1980.Definition.TableName, false)
        {
            this.EntradasPercentualIncentivo = 0M;
            this.EntradasNaoIncentivadasPI = 0M;
            this.EntradasIncentivadasPI = 0M;
            this.SaidasPercentualIncentivo = 0M;
            this.SaidasNaoIncentivadasPI = 0M;
            this.SaidasIncentivadasPI = 0M;
            this.SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados = 0M;
            this.CreditoPresumidoEntradasIncentivadasPI = 0M;
            this.CreditoPresumidoSaidasIncentivadasPI = 0M;
            this.DeducaoIncentivoCentralDistribuicaoEntradasSaidas = 0M;
            this.SaldoDevedorICMSDeducoesIncentivo = 0M;
            this.IndiceRecolhimentoCentralDistribuicao = 0M;
        }

        /// <summary>
        /// With no constructor initializer, the parameterless TableAdapter base constructor runs
        /// instead of base(TableName, false), and none of the zero defaults above are applied; the
        /// values come only from CopyBy.
        /// </summary>
        public SpedFiscal1980(SpedFiscal1980 spedFiscal1980)
        {
            this.CopyBy<SpedFiscal1980>(spedFiscal1980);
        }

        /// <summary>
        /// A struct with only a static member, used as a holder for the table name given to the
        /// base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscal1980";
        }

        /// <summary>
        /// Each string is passed as the first argument of the matching TableAdapterField, so each
        /// entry must stay in step with the field list above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataLancamento = "DataLancamento";
            public static readonly string IndicadorSubApuracao = "IndicadorSubApuracao";
            public static readonly string EntradasPercentualIncentivo = "EntradasPercentualIncentivo";
            public static readonly string EntradasNaoIncentivadasPI = "EntradasNaoIncentivadasPI";
            public static readonly string EntradasIncentivadasPI = "EntradasIncentivadasPI";
            public static readonly string SaidasPercentualIncentivo = "SaidasPercentualIncentivo";
            public static readonly string SaidasNaoIncentivadasPI = "SaidasNaoIncentivadasPI";
            public static readonly string SaidasIncentivadasPI = "SaidasIncentivadasPI";
            public static readonly string SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados = "SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados";
            public static readonly string CreditoPresumidoEntradasIncentivadasPI = "CreditoPresumidoEntradasIncentivadasPI";
            public static readonly string CreditoPresumidoSaidasIncentivadasPI = "CreditoPresumidoSaidasIncentivadasPI";
            public static readonly string DeducaoIncentivoCentralDistribuicaoEntradasSaidas = "DeducaoIncentivoCentralDistribuicaoEntradasSaidas";
            public static readonly string SaldoDevedorICMSDeducoesIncentivo = "SaldoDevedorICMSDeducoesIncentivo";
            public static readonly string IndiceRecolhimentoCentralDistribuicao = "IndiceRecolhimentoCentralDistribuicao";
            public static readonly string PeriodoApuracaoId = "PeriodoApuracaoId";
        }

        /// <summary>
        /// Labels passed as each field's second argument; ID and IndicadorSubApuracao reuse their
        /// name strings unchanged.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataLancamento = "Data Lancamento";
            public static readonly string IndicadorSubApuracao = "IndicadorSubApuracao";
            public static readonly string EntradasPercentualIncentivo = "Entradas Percentual Incentivo";
            public static readonly string EntradasNaoIncentivadasPI = "Entradas Não Incentivadas PI";
            public static readonly string EntradasIncentivadasPI = "Entradas Incentivadas PI";
            public static readonly string SaidasPercentualIncentivo = "Saídas Percentual Incentivo";
            public static readonly string SaidasNaoIncentivadasPI = "Saídas Não Incentivadas PI";
            public static readonly string SaidasIncentivadasPI = "Saídas Incentivadas PI";
            public static readonly string SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados = "Saldo Devedor ICMS Antes Deduções Incentivo";
            public static readonly string CreditoPresumidoEntradasIncentivadasPI = "Crédito Presumido Entradas Incentivadas PI";
            public static readonly string CreditoPresumidoSaidasIncentivadasPI = "Crédito Presumido Saídas Incentivadas PI";
            public static readonly string DeducaoIncentivoCentralDistribuicaoEntradasSaidas = "Dedução Incentivo Central Distribuição";
            public static readonly string SaldoDevedorICMSDeducoesIncentivo = "Saldo Devedor ICMS Após Deduções Incentivo";
            public static readonly string IndiceRecolhimentoCentralDistribuicao = "Índice Recolhimento Central Distribuição";
            /// <summary>
            /// PeriodoApuracaoId is the only entry whose label starts with a number sign rather
            /// than the field's own words.
            /// </summary>
            public static readonly string PeriodoApuracaoId = "Nº Periodo Apuração";
        }

        #region Propriedades
        /// <summary>
        /// Each property in this region is a thin wrapper: the getter converts through the field's
        /// typed accessor and the setter stores the value unchanged in Value, with no validation.
        /// </summary>
        public int ID
        {
            get { return this._ID.GetInt32(); }
            set { this._ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return this._EntidadeId.GetInt32(); }
            set { this._EntidadeId.Value = value; }
        }

        public DateTime DataLancamento
        {
            get { return this._DataLancamento.GetDateTime(); }
            set { this._DataLancamento.Value = value; }
        }

        /// <summary>
        /// Read through GetString rather than a numeric accessor, matching the integer-sized
        /// constructor used for this field instead of a DbType.
        /// </summary>
        public string IndicadorSubApuracao
        {
            get { return this._IndicadorSubApuracao.GetString(); }
            set { this._IndicadorSubApuracao.Value = value; }
        }

        /// <summary>
        /// The setter accepts any decimal; no range is enforced here, so a percentage is stored in
        /// whatever scale the caller uses, for example 15 or 0.15.
        /// </summary>
        public decimal EntradasPercentualIncentivo
        {
            get { return this._EntradasPercentualIncentivo.GetDecimal(); }
            set { this._EntradasPercentualIncentivo.Value = value; }
        }

        public decimal EntradasNaoIncentivadasPI
        {
            get { return this._EntradasNaoIncentivadasPI.GetDecimal(); }
            set { this._EntradasNaoIncentivadasPI.Value = value; }
        }

        public decimal EntradasIncentivadasPI
        {
            get { return this._EntradasIncentivadasPI.GetDecimal(); }
            set { this._EntradasIncentivadasPI.Value = value; }
        }

        public decimal SaidasPercentualIncentivo
        {
            get { return this._SaidasPercentualIncentivo.GetDecimal(); }
            set { this._SaidasPercentualIncentivo.Value = value; }
        }

        public decimal SaidasNaoIncentivadasPI
        {
            get { return this._SaidasNaoIncentivadasPI.GetDecimal(); }
            set { this._SaidasNaoIncentivadasPI.Value = value; }
        }

        public decimal SaidasIncentivadasPI
        {
            get { return this._SaidasIncentivadasPI.GetDecimal(); }
            set { this._SaidasIncentivadasPI.Value = value; }
        }

        /// <summary>
        /// Paired with SaldoDevedorICMSDeducoesIncentivo; this class stores both balances
        /// independently and never computes one from the other or from the credits.
        /// </summary>
        public decimal SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados
        {
            get { return this._SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados.GetDecimal(); }
            set { this._SaldoDevedorICMSAntesDasDeducoesIncentivoPIItensNaoIncentivados.Value = value; }
        }

        public decimal CreditoPresumidoEntradasIncentivadasPI
        {
            get { return this._CreditoPresumidoEntradasIncentivadasPI.GetDecimal(); }
            set { this._CreditoPresumidoEntradasIncentivadasPI.Value = value; }
        }

        public decimal CreditoPresumidoSaidasIncentivadasPI
        {
            get { return this._CreditoPresumidoSaidasIncentivadasPI.GetDecimal(); }
            set { this._CreditoPresumidoSaidasIncentivadasPI.Value = value; }
        }

        public decimal DeducaoIncentivoCentralDistribuicaoEntradasSaidas
        {
            get { return this._DeducaoIncentivoCentralDistribuicaoEntradasSaidas.GetDecimal(); }
            set { this._DeducaoIncentivoCentralDistribuicaoEntradasSaidas.Value = value; }
        }

        /// <summary>
        /// Set directly by the caller; the class does not derive it by subtracting the presumed
        /// credits or the deduction from the earlier balance.
        /// </summary>
        public decimal SaldoDevedorICMSDeducoesIncentivo
        {
            get { return this._SaldoDevedorICMSDeducoesIncentivo.GetDecimal(); }
            set { this._SaldoDevedorICMSDeducoesIncentivo.Value = value; }
        }

        /// <summary>
        /// Like the other decimals it starts at 0 from the parameterless constructor, so a new
        /// record reports a zero index until a value is assigned.
        /// </summary>
        public decimal IndiceRecolhimentoCentralDistribuicao
        {
            get { return this._IndiceRecolhimentoCentralDistribuicao.GetDecimal(); }
            set { this._IndiceRecolhimentoCentralDistribuicao.Value = value; }
        }

        /// <summary>
        /// The only integer property besides ID and EntidadeId; it is absent from the constructor's
        /// zeroing, so its value before assignment depends on the field's initial state.
        /// </summary>
        public int PeriodoApuracaoId
        {
            get { return this._PeriodoApuracaoId.GetInt32(); }
            set { this._PeriodoApuracaoId.Value = value; }
        }
        #endregion
    }
}
