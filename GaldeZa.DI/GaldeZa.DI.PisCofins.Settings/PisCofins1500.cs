/*
 * Maps one row of the PisCofins1500 table onto typed properties. Each column is a
 * TableAdapterField built from its column name, a display label, and either a DbType or a number.
 * Each property reads its field through a typed getter and writes through Value. The nested
 * structs repeat the table name, column names and labels as static strings, so code can use them
 * without an instance. The constructor sets two flag defaults and wires one handler to both
 * OnBeforeAdd and OnBeforeUpdate, so ValidarCampos runs before either and throws on a missing date
 * or a negative indicator or credit type.
 */
using System;
using System.Text;

using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Inherits from TableAdapter, which supplies CopyBy and the OnBeforeAdd and OnBeforeUpdate
    /// events this class hooks into.
    /// </summary>
    public class PisCofins1500 : TableAdapter
    {
        #region Definition Tables

        /// <summary>
        /// The table name here equals the literal passed to the base constructor, so a rename has
        /// to change both places.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = @"PisCofins1500";
        }

        /// <summary>
        /// One constant per TableAdapterField below; each value equals the first argument of the
        /// matching field constructor, which repeats it as a literal instead of using these
        /// constants, so the two must be kept in step by hand.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = @"Id";
            public static readonly string EntidadeId = @"EntidadeId";
            public static readonly string DocDate = @"DocDate";
            public static readonly string PeriodoApuracaoCredito = @"PeriodoApuracaoCredito";
            public static readonly string IndicadorOrigemCredito = @"IndicadorOrigemCredito";
            public static readonly string CnpjCedenteCredito = @"CnpjCedenteCredito";
            public static readonly string TipoCredito = @"TipoCredito";

            public static readonly string ValorCreditoApurado = @"ValorCreditoApurado";
            public static readonly string ValorCreditoExtemporaneoApurado = @"ValorCreditoExtemporaneoApurado";
            public static readonly string ValorTotalCreditoApurado = @"ValorTotalCreditoApurado";
            public static readonly string ValorCreditoDescontoAnterior = @"ValorCreditoDescontoAnterior";
            public static readonly string ValorCreditoRessarcimentoAnterior = @"ValorCreditoRessarcimentoAnterior";
            /// <summary>
            /// The column string is spelled Intemediaria while the matching field and property are
            /// spelled Intermediaria, so look this column up through this constant, not by the
            /// property's name.
            /// </summary>
            public static readonly string ValorCreditoCompensacaoIntemediariaAnterior = @"ValorCreditoCompensacaoIntemediariaAnterior";
            public static readonly string SaldoCreditoDisponivelEscrituracao = @"SaldoCreditoDisponivelEscrituracao";
            public static readonly string ValorCreditoDescontoEscrituracao = @"ValorCreditoDescontoEscrituracao";
            public static readonly string ValorCreditoRessarcimentoEscrituracao = @"ValorCreditoRessarcimentoEscrituracao";
            public static readonly string ValorCreditoCompensacaoIntemediariaEscrituracao = @"ValorCreditoCompensacaoIntemediariaEscrituracao";
            public static readonly string ValorCreditoTransferido = @"ValorCreditoTransferido";
            public static readonly string ValorCreditoOutras = @"ValorCreditoOutras";
            public static readonly string SaldoCreditoFim = @"SaldoCreditoFim";

            public static readonly string PisCofinsSettingId = @"PisCofinsSettingId";
            public static readonly string UtilizarCreditoApuracao = @"UtilizarCreditoApuracao";
            public static readonly string GeradoAutomatico = @"GeradoAutomatico";

            public static readonly string PisCofinsSettingIdUsouCredito = @"PisCofinsSettingIdUsouCredito";
            public static readonly string CreditoPeriodoAnterior = @"CreditoPeriodoAnterior";
            public static readonly string SaldoCreditoUtilizar = @"SaldoCreditoUtilizar";
        }

        /// <summary>
        /// Labels equal the second argument of each field constructor, again written twice; Id's
        /// label is just the column name, whereas the F100 adapter labels it Nº.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = @"Id";
            public static readonly string EntidadeId = @"Nº Entidade";
            public static readonly string DocDate = @"Data de Operação";
            public static readonly string PeriodoApuracaoCredito = @"Periodo de Apuracao de Crédito";
            public static readonly string IndicadorOrigemCredito = @"Indicador de Origem de Crédito";
            public static readonly string CnpjCedenteCredito = @"Cnpj da pessoa jurídica do Cedente do Crédito";
            public static readonly string TipoCredito = @"Tipo de Crédito";

            public static readonly string ValorCreditoApurado = @"Valor do Crédito Apurado";
            public static readonly string ValorCreditoExtemporaneoApurado = @"Valor do Crédito Extemporâneo Apurado";
            public static readonly string ValorTotalCreditoApurado = @"Valor Total do Crédito Apurado";
            public static readonly string ValorCreditoDescontoAnterior = @"Valor do Crédito do Desconto Anterior";
            public static readonly string ValorCreditoRessarcimentoAnterior = @"Valor do Crédito do Ressarcimento Anterior";
            public static readonly string ValorCreditoCompensacaoIntemediariaAnterior = @"Valor do Crédito de Compensação Intemediária Anterior";
            public static readonly string SaldoCreditoDisponivelEscrituracao = @"Saldo de Crédito Disponível Escrituracao";
            public static readonly string ValorCreditoDescontoEscrituracao = @"Valor do Crédito Desconto no período da Escrituração";
            public static readonly string ValorCreditoRessarcimentoEscrituracao = @"Valor do Crédito do Ressarcimento no período da Escrituração";
            public static readonly string ValorCreditoCompensacaoIntemediariaEscrituracao = @"Valor do Crédito de Compensação Intemediária no período da Escrituração";
            public static readonly string ValorCreditoTransferido = @"Valor do crédito transferido em evento de cisão, fusão ou incorporação";
            public static readonly string ValorCreditoOutras = @"Valor do crédito utilizado por outras formas";
            public static readonly string SaldoCreditoFim = @"Saldo de Créditos a utilizar em períodos futuros";

            public static readonly string PisCofinsSettingId = @"Id Configuração Contribuições";
            public static readonly string UtilizarCreditoApuracao = @"Utilizar Crédito Apuração";
            public static readonly string GeradoAutomatico = @"Gerado Automatico";

            public static readonly string PisCofinsSettingIdUsouCredito = @"Nª Periodo Usou Crédito";
            public static readonly string CreditoPeriodoAnterior = @"Crédito Periodo Anterior";
            public static readonly string SaldoCreditoUtilizar = @"Saldo Crédito a Utilizar no Período";

        }
        #endregion

        /// <summary>
        /// Id is the only field built with the longer overload; its extra size and flag arguments
        /// appear on no other field in this class.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(@"Id", @"Id", DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(@"EntidadeId", @"Nº Entidade", DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(@"DocDate", @"Data de Operação", DbType.DateTime);
        private TableAdapterField m_PeriodoApuracaoCredito = new TableAdapterField(@"PeriodoApuracaoCredito", @"Periodo de Apuracao de Crédito", DbType.DateTime);
        private TableAdapterField m_IndicadorOrigemCredito = new TableAdapterField(@"IndicadorOrigemCredito", @"Indicador de Origem de Crédito", DbType.Int32);
        /// <summary>
        /// The CNPJ column uses the overload that takes a number instead of a DbType, and its
        /// property reads it back through GetString, as the F100 adapter does for its text columns.
        /// </summary>
        private TableAdapterField m_CnpjCedenteCredito = new TableAdapterField(@"CnpjCedenteCredito", @"Cnpj da pessoa jurídica do Cedente do Crédito", 20);
        private TableAdapterField m_TipoCredito = new TableAdapterField(@"TipoCredito", @"Tipo de Crédito", DbType.Int32);

        /// <summary>
        /// All amount fields are DbType.Decimal and none is computed from the others in this class,
        /// so totals and balances such as ValorTotalCreditoApurado,
        /// SaldoCreditoDisponivelEscrituracao and SaldoCreditoFim hold only what the caller
        /// assigns.
        /// </summary>
        private TableAdapterField m_ValorCreditoApurado = new TableAdapterField(@"ValorCreditoApurado", @"Valor do Crédito Apurado", DbType.Decimal);
        private TableAdapterField m_ValorCreditoExtemporaneoApurado = new TableAdapterField(@"ValorCreditoExtemporaneoApurado", @"Valor do Crédito Extemporâneo Apurado", DbType.Decimal);
        private TableAdapterField m_ValorTotalCreditoApurado = new TableAdapterField(@"ValorTotalCreditoApurado", @"Valor Total do Crédito Apurado", DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontoAnterior = new TableAdapterField(@"ValorCreditoDescontoAnterior", @"Valor do Crédito do Desconto Anterior", DbType.Decimal);
        private TableAdapterField m_ValorCreditoRessarcimentoAnterior = new TableAdapterField(@"ValorCreditoRessarcimentoAnterior", @"Valor do Crédito do Ressarcimento Anterior", DbType.Decimal);
        private TableAdapterField m_ValorCreditoCompensacaoIntermediariaAnterior = new TableAdapterField(@"ValorCreditoCompensacaoIntemediariaAnterior", @"Valor do Crédito de Compensação Intemediária Anterior", DbType.Decimal);
        private TableAdapterField m_SaldoCreditoDisponivelEscrituracao = new TableAdapterField(@"SaldoCreditoDisponivelEscrituracao", @"Saldo de Crédito Disponível Escrituracao", DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontoEscrituracao = new TableAdapterField(@"ValorCreditoDescontoEscrituracao", @"Valor do Crédito Desconto no período da Escrituração", DbType.Decimal);
        private TableAdapterField m_ValorCreditoRessarcimentoEscrituracao = new TableAdapterField(@"ValorCreditoRessarcimentoEscrituracao", @"Valor do Crédito do Ressarcimento no período da Escrituração", DbType.Decimal);
        private TableAdapterField m_ValorCreditoCompensacaoIntermediariaEscrituracao = new TableAdapterField(@"ValorCreditoCompensacaoIntemediariaEscrituracao", @"Valor do Crédito de Compensação Intemediária no período da Escrituração", DbType.Decimal);
        private TableAdapterField m_ValorCreditoTransferido = new TableAdapterField(@"ValorCreditoTransferido", @"Valor do crédito transferido em evento de cisão, fusão ou incorporação", DbType.Decimal);
        private TableAdapterField m_ValorCreditoOutras = new TableAdapterField(@"ValorCreditoOutras", @"Valor do crédito utilizado por outras formas", DbType.Decimal);
        private TableAdapterField m_SaldoCreditoFim = new TableAdapterField(@"SaldoCreditoFim", @"Saldo de Créditos a utilizar em períodos futuros", DbType.Decimal);
        /// <summary>
        /// PisCofinsSettingId and PisCofinsSettingIdUsouCredito are plain Int32 columns; nothing in
        /// this class reads or relates them.
        /// </summary>
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(@"PisCofinsSettingId", @"Id Configuração Contribuições", DbType.Int32);
        private TableAdapterField m_UtilizarCreditoApuracao = new TableAdapterField(@"UtilizarCreditoApuracao", @"Utilizar Crédito Apuração", DbType.Boolean);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(@"GeradoAutomatico", @"Gerado Automatico", DbType.Boolean);
        private TableAdapterField m_PisCofinsSettingIdUsouCredito = new TableAdapterField(@"PisCofinsSettingIdUsouCredito", @"Nª Periodo Usou Crédito", DbType.Int32);
        private TableAdapterField m_CreditoPeriodoAnterior = new TableAdapterField(@"CreditoPeriodoAnterior", @"Crédito Periodo Anterior", DbType.Boolean);
        private TableAdapterField m_SaldoCreditoUtilizar = new TableAdapterField(@"SaldoCreditoUtilizar", @"Saldo Crédito a Utilizar no Período", DbType.Decimal);

        /// <summary>
        /// Passes false to the base constructor where the F100 adapter passes true. Wiring the
        /// handlers here means every instance validates, including ones made by the copy
        /// constructor.
        /// </summary>
        public PisCofins1500() : base(@"PisCofins1500", false)
        {
            this.OnBeforeAdd += new TableAdapterEventHandler(PisCofins1500_OnBeforeAdd);
            // OnBeforeUpdate reuses the add handler, so the same three checks guard updates as
            // well as inserts; without this line an update could save a row with no DocDate.
            this.OnBeforeUpdate += new TableAdapterEventHandler(PisCofins1500_OnBeforeAdd);

            // A new row starts with UtilizarCreditoApuracao true and CreditoPeriodoAnterior false,
            // unless the caller assigns other values afterwards.
            UtilizarCreditoApuracao = true;
            CreditoPeriodoAnterior = false;
        }

        /// <summary>
        /// Named for adds but attached to both events; the sender and event arguments are ignored,
        /// and the only work is to run ValidarCampos.
        /// </summary>
        private void PisCofins1500_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// The checks run in order and the first failure throws a plain Exception whose Portuguese
        /// message names the field's label. A row with several problems therefore reports only the
        /// first one, and the exception leaves the handler toward the code that raised the event.
        /// EntidadeId, PeriodoApuracaoCredito, CnpjCedenteCredito and the amounts are not checked.
        /// </summary>
        private void ValidarCampos()
        {
            // DateTime.MinValue is treated as an unset date; any other value passes, however old
            // it is.
            if (this.DocDate == DateTime.MinValue)
            {
                throw new Exception(@"O campo [Data de Operação] é obrigatório");
            }

            // Only negative values fail: -1 throws, while 0 counts as filled in, so 0 can't be
            // used to mean "not chosen".
            if (this.IndicadorOrigemCredito < 0)
            {
                throw new Exception(@"O campo [Indicador de Origem de Crédito] é obrigatório");
            }

            // The same rule as the indicator: a negative value throws, and zero or above passes.
            if (this.TipoCredito < 0)
            {
                throw new Exception(@"O campo [Tipo de Crédito] é obrigatório");
            }

        }

        /// <summary>
        /// Chains to the default constructor first, so the handlers and the two flag defaults are
        /// in place before CopyBy runs with the source instance.
        /// </summary>
        public PisCofins1500(PisCofins1500 ppisCofins1500)
            : this()
        {
            CopyBy(ppisCofins1500);
        }

        #region Properties

        /// <summary>
        /// Each property reads its field through a typed Get call and writes the raw value into
        /// Value. The setters do no checking; that is left to ValidarCampos at add or update time.
        /// </summary>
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
        /// Read by ValidarCampos; leaving it at DateTime.MinValue makes the next add or update
        /// throw.
        /// </summary>
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public DateTime PeriodoApuracaoCredito
        {
            get { return m_PeriodoApuracaoCredito.GetDateTime(); }
            set { m_PeriodoApuracaoCredito.Value = value; }
        }

        /// <summary>
        /// Must be zero or more when the row is added or updated.
        /// </summary>
        public int IndicadorOrigemCredito
        {
            get { return m_IndicadorOrigemCredito.GetInt32(); }
            set { m_IndicadorOrigemCredito.Value = value; }
        }

        /// <summary>
        /// Stored as a string; its field is declared with the number 20 instead of a DbType.
        /// </summary>
        public string CnpjCedenteCredito
        {
            get { return m_CnpjCedenteCredito.GetString(); }
            set { m_CnpjCedenteCredito.Value = value; }
        }

        /// <summary>
        /// Must be zero or more when the row is added or updated, like IndicadorOrigemCredito.
        /// </summary>
        public int TipoCredito
        {
            get { return m_TipoCredito.GetInt32(); }
            set { m_TipoCredito.Value = value; }
        }

        public decimal ValorCreditoApurado
        {
            get { return m_ValorCreditoApurado.GetDecimal(); }
            set { m_ValorCreditoApurado.Value = value; }
        }

        public decimal ValorCreditoExtemporaneoApurado
        {
            get { return m_ValorCreditoExtemporaneoApurado.GetDecimal(); }
            set { m_ValorCreditoExtemporaneoApurado.Value = value; }
        }

        public decimal ValorTotalCreditoApurado
        {
            get { return m_ValorTotalCreditoApurado.GetDecimal(); }
            set { m_ValorTotalCreditoApurado.Value = value; }
        }

        public decimal ValorCreditoDescontoAnterior
        {
            get { return m_ValorCreditoDescontoAnterior.GetDecimal(); }
            set { m_ValorCreditoDescontoAnterior.Value = value; }
        }

        public decimal ValorCreditoRessarcimentoAnterior
        {
            get { return m_ValorCreditoRessarcimentoAnterior.GetDecimal(); }
            set { m_ValorCreditoRessarcimentoAnterior.Value = value; }
        }

        /// <summary>
        /// The property is spelled Intermediaria while its column string is Intemediaria; see the
        /// matching FieldsName constant.
        /// </summary>
        public decimal ValorCreditoCompensacaoIntermediariaAnterior
        {
            get { return m_ValorCreditoCompensacaoIntermediariaAnterior.GetDecimal(); }
            set { m_ValorCreditoCompensacaoIntermediariaAnterior.Value = value; }
        }

        public decimal SaldoCreditoDisponivelEscrituracao
        {
            get { return m_SaldoCreditoDisponivelEscrituracao.GetDecimal(); }
            set { m_SaldoCreditoDisponivelEscrituracao.Value = value; }
        }

        public decimal ValorCreditoDescontoEscrituracao
        {
            get { return m_ValorCreditoDescontoEscrituracao.GetDecimal(); }
            set { m_ValorCreditoDescontoEscrituracao.Value = value; }
        }

        public decimal ValorCreditoRessarcimentoEscrituracao
        {
            get { return m_ValorCreditoRessarcimentoEscrituracao.GetDecimal(); }
            set { m_ValorCreditoRessarcimentoEscrituracao.Value = value; }
        }

        /// <summary>
        /// The same spelling split as the Anterior amount: the property says Intermediaria, the
        /// column says Intemediaria.
        /// </summary>
        public decimal ValorCreditoCompensacaoIntermediariaEscrituracao
        {
            get { return m_ValorCreditoCompensacaoIntermediariaEscrituracao.GetDecimal(); }
            set { m_ValorCreditoCompensacaoIntermediariaEscrituracao.Value = value; }
        }

        public decimal ValorCreditoTransferido
        {
            get { return m_ValorCreditoTransferido.GetDecimal(); }
            set { m_ValorCreditoTransferido.Value = value; }
        }

        public decimal ValorCreditoOutras
        {
            get { return m_ValorCreditoOutras.GetDecimal(); }
            set { m_ValorCreditoOutras.Value = value; }
        }

        public decimal SaldoCreditoFim
        {
            get { return m_SaldoCreditoFim.GetDecimal(); }
            set { m_SaldoCreditoFim.Value = value; }
        }
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        /// <summary>
        /// True for a new instance, set by the constructor.
        /// </summary>
        public bool UtilizarCreditoApuracao
        {
            get { return m_UtilizarCreditoApuracao.GetBool(); }
            set { m_UtilizarCreditoApuracao.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }

        public int PisCofinsSettingIdUsouCredito
        {
            get { return m_PisCofinsSettingIdUsouCredito.GetInt32(); }
            set { m_PisCofinsSettingIdUsouCredito.Value = value; }
        }

        /// <summary>
        /// False for a new instance, set by the constructor.
        /// </summary>
        public bool CreditoPeriodoAnterior
        {
            get { return m_CreditoPeriodoAnterior.GetBool(); }
            set { m_CreditoPeriodoAnterior.Value = value; }
        }

        public decimal SaldoCreditoUtilizar
        {
            get { return m_SaldoCreditoUtilizar.GetDecimal(); }
            set { m_SaldoCreditoUtilizar.Value = value; }
        }

        #endregion
    }
}
