/*
 * Maps one row of the PisCofins1700 table through TableAdapter, with every public property reading
 * or writing a private TableAdapterField declared with a column name from Name, a label from
 * Description and a DbType. The default constructor gives the base the table name from Definition
 * and turns UtilizarRetencaoApuracao on. The copy constructor runs that default setup first and
 * then hands the source to CopyBy. NaturezaRetencaoFonteEnum is a typed view over
 * IndicadorRetencaoFonte; every other property maps to exactly one stored field and nothing is
 * calculated here.
 */
using Obberel.DI;
using System;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Holds the retention amounts of one record. The total, deducted, refunded, compensated and
    /// balance amounts are stored as set, and nothing in this class keeps SaldoRetencao consistent
    /// with the others.
    /// </summary>
    public class PisCofins1700 : TableAdapter
    {
        #region Construtores

        public PisCofins1700() :
            base(Definition.TableName, false)
        {
            // New records start with the retention flagged for use in the calculation, so a caller
            // must set false explicitly to exclude it. Instance field initializers have already
            // run by now, so m_UtilizarRetencaoApuracao exists when this assignment happens.
            UtilizarRetencaoApuracao = true;
        }

        /// <summary>
        /// Calling this() first means the default UtilizarRetencaoApuracao is set before CopyBy, so
        /// whatever CopyBy writes from the source takes precedence.
        /// </summary>
        public PisCofins1700(PisCofins1700 pisCofins1700) : this()
        {
            CopyBy(pisCofins1700);
        }

        #endregion

        #region Campos

        /// <summary>
        /// Id is the only field built with the longer constructor overload; the others pass just
        /// column name, label and DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(Name.Id, Description.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField m_EntidadeId =
            new TableAdapterField(Name.EntidadeId, Description.EntidadeId, DbType.Int32);

        private TableAdapterField m_IndicadorRetencaoFonte =
            new TableAdapterField(Name.IndicadorRetencaoFonte, Description.IndicadorRetencaoFonte, DbType.Int32);

        private TableAdapterField m_Periodo =
            new TableAdapterField(Name.Periodo, Description.Periodo, DbType.DateTime);

        private TableAdapterField m_ValorTotalRetencao =
            new TableAdapterField(Name.ValorTotalRetencao, Description.ValorTotalRetencao, DbType.Decimal);

        private TableAdapterField m_ValorRetencaoDeduzida =
            new TableAdapterField(Name.ValorRetencaoDeduzida, Description.ValorRetencaoDeduzida, DbType.Decimal);

        private TableAdapterField m_ValorRetencaoUtilizadaRestituicao =
            new TableAdapterField(Name.ValorRetencaoUtilizadaRestituicao, Description.ValorRetencaoUtilizadaRestituicao, DbType.Decimal);

        private TableAdapterField m_ValorRetencaoDeclaracaoCompensacao =
            new TableAdapterField(Name.ValorRetencaoDeclaracaoCompensacao, Description.ValorRetencaoDeclaracaoCompensacao, DbType.Decimal);

        private TableAdapterField m_SaldoRetencao =
            new TableAdapterField(Name.SaldoRetencao, Description.SaldoRetencao, DbType.Decimal);

        private TableAdapterField m_PisCofinsSettingId =
            new TableAdapterField(Name.PisCofinsSettingId, Description.PisCofinsSettingId, DbType.Int32);

        /// <summary>
        /// GeradoAutomatico and RetencaoPeriodoAnterior are plain flags here, and this class never
        /// sets either of them.
        /// </summary>
        private TableAdapterField m_GeradoAutomatico =
            new TableAdapterField(Name.GeradoAutomatico, Description.GeradoAutomatico, DbType.Boolean);

        private TableAdapterField m_RetencaoPeriodoAnterior =
            new TableAdapterField(Name.RetencaoPeriodoAnterior, Description.RetencaoPeriodoAnterior, DbType.Boolean);

        /// <summary>
        /// A second settings reference kept apart from PisCofinsSettingId, so one record can carry
        /// both ids with different values.
        /// </summary>
        private TableAdapterField m_PisCofinsSettingIdUsouRetencao =
            new TableAdapterField(Name.PisCofinsSettingIdUsouRetencao, Description.PisCofinsSettingIdUsouRetencao, DbType.Int32);

        private TableAdapterField m_NaturezaReceitaId =
            new TableAdapterField(Name.NaturezaReceitaId, Description.NaturezaReceitaId, DbType.Int32);

        private TableAdapterField m_UtilizarRetencaoApuracao =
            new TableAdapterField(Name.UtilizarRetencaoApuracao, Description.UtilizarRetencaoApuracao, DbType.Boolean);


        #endregion

        #region Propriedades
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// Raw int behind NaturezaRetencaoFonteEnum; setting it directly bypasses the enum, so any
        /// integer is accepted.
        /// </summary>
        public int IndicadorRetencaoFonte
        {
            get { return m_IndicadorRetencaoFonte.GetInt32(); }
            set { m_IndicadorRetencaoFonte.Value = value; }
        }

        /// <summary>
        /// Stores nothing itself. The getter casts the stored int, so a number with no matching
        /// enum member still comes back as an unnamed enum value. The setter writes through
        /// IndicadorRetencaoFonte, so both properties always agree.
        /// </summary>
        public NaturezaRetencaoFonteEnum NaturezaRetencaoFonteEnum
        {
            get { return (NaturezaRetencaoFonteEnum)IndicadorRetencaoFonte; }
            set { IndicadorRetencaoFonte = ((int)value).To<int>(); }
        }

        /// <summary>
        /// Stored with DbType.DateTime and returned as is; this class does not round it to the
        /// start of a month or change it in any other way.
        /// </summary>
        public DateTime Periodo
        {
            get { return m_Periodo.GetDateTime(); }
            set { m_Periodo.Value = value; }
        }

        public decimal ValorTotalRetencao
        {
            get
            {
                return m_ValorTotalRetencao.GetDecimal();
            }
            set { m_ValorTotalRetencao.Value = value; }
        }

        public decimal ValorRetencaoDeduzida
        {
            get
            {
                return m_ValorRetencaoDeduzida.GetDecimal();
            }
            set { m_ValorRetencaoDeduzida.Value = value; }
        }

        public decimal ValorRetencaoUtilizadaRestituicao
        {
            get
            {
                return m_ValorRetencaoUtilizadaRestituicao.GetDecimal();
            }
            set { m_ValorRetencaoUtilizadaRestituicao.Value = value; }
        }

        public decimal ValorRetencaoDeclaracaoCompensacao
        {
            get
            {
                return m_ValorRetencaoDeclaracaoCompensacao.GetDecimal();
            }
            set { m_ValorRetencaoDeclaracaoCompensacao.Value = value; }
        }

        /// <summary>
        /// Returned exactly as stored: for example, a total of 100 with 30 deducted does not yield
        /// 70 here unless a caller sets it.
        /// </summary>
        public decimal SaldoRetencao
        {
            get
            {
                return m_SaldoRetencao.GetDecimal();
            }
            set { m_SaldoRetencao.Value = value; }
        }

        /// <summary>
        /// Int id referencing a settings record; the setter takes any integer, zero included, with
        /// no check in this class.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }

        public bool RetencaoPeriodoAnterior
        {
            get { return m_RetencaoPeriodoAnterior.GetBool(); }
            set { m_RetencaoPeriodoAnterior.Value = value; }
        }

        public int PisCofinsSettingIdUsouRetencao
        {
            get { return m_PisCofinsSettingIdUsouRetencao.GetInt32(); }
            set { m_PisCofinsSettingIdUsouRetencao.Value = value; }
        }

        public int NaturezaReceitaId
        {
            get { return m_NaturezaReceitaId.GetInt32(); }
            set { m_NaturezaReceitaId.Value = value; }
        }

        /// <summary>
        /// Reads back true for a record made by the default constructor, because of the default set
        /// there.
        /// </summary>
        public bool UtilizarRetencaoApuracao
        {
            get { return m_UtilizarRetencaoApuracao.GetBool(); }
            set { m_UtilizarRetencaoApuracao.Value = value; }
        }
        #endregion

        #region Nomes
        /// <summary>
        /// TableName is the value handed to the base constructor and names the table the base class
        /// works with.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1700";
        }

        /// <summary>
        /// Column names used by each TableAdapterField; renaming one changes which stored column
        /// that property maps to.
        /// </summary>
        public struct Name
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string IndicadorRetencaoFonte = "IndicadorRetencaoFonte";
            public static readonly string Periodo = "Periodo";
            public static readonly string ValorTotalRetencao = "ValorTotalRetencao";
            public static readonly string ValorRetencaoDeduzida = "ValorRetencaoDeduzida";
            public static readonly string ValorRetencaoUtilizadaRestituicao = "ValorRetencaoUtilizadaRestituicao";
            public static readonly string ValorRetencaoDeclaracaoCompensacao = "ValorRetencaoDeclaracaoCompensacao";
            public static readonly string SaldoRetencao = "SaldoRetencao";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
            public static readonly string RetencaoPeriodoAnterior = "RetencaoPeriodoAnterior";
            public static readonly string PisCofinsSettingIdUsouRetencao = "PisCofinsSettingIdUsouRetencao";
            public static readonly string NaturezaReceitaId = "NaturezaReceitaId";
            public static readonly string UtilizarRetencaoApuracao = "UtilizarRetencaoApuracao";
        }

        /// <summary>
        /// Display labels paired with each column; PisCofinsSettingIdUsouRetencao reuses its column
        /// name as its label.
        /// </summary>
        public struct Description
        {
            public static readonly string Id = "N°";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string IndicadorRetencaoFonte = "Indicador de Natureza";
            public static readonly string Periodo = "Período do Recebimento";
            public static readonly string ValorTotalRetencao = "Valor Total da Retenção";
            public static readonly string ValorRetencaoDeduzida = "Valor da Retenção deduzida";
            public static readonly string ValorRetencaoUtilizadaRestituicao = "Valor da Retenção utilizada mediante Pedido de Restituição";
            public static readonly string ValorRetencaoDeclaracaoCompensacao = "Valor da Retenção utilizada mediante Declaração de Compensação";
            public static readonly string SaldoRetencao = "Saldo de Retenção";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string GeradoAutomatico = "Gerado Automático";
            public static readonly string RetencaoPeriodoAnterior = "Retenção Período Anterior";
            public static readonly string PisCofinsSettingIdUsouRetencao = "PisCofinsSettingIdUsouRetencao";
            public static readonly string NaturezaReceitaId = "Natureza da Receita";
            public static readonly string UtilizarRetencaoApuracao = "Utilizar Retenção Apuração";
        }

        #endregion
    }
}
