/*
 * Represents one stored row of the PisCofins1100 table, a credit record holding dates, origin and
 * type indicators, a CNPJ string and a set of decimal credit amounts. Each column is a private
 * TableAdapterField built from a FieldsName column name, a FieldsDescription label and a DbType,
 * and each public property reads or writes its own field. The constructor wires one validation
 * routine to both OnBeforeAdd and OnBeforeUpdate and sets two boolean defaults; the copy
 * constructor runs that setup first and then calls CopyBy. No amount is derived here, so totals
 * and balances hold exactly what callers set.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class PisCofins1100 : TableAdapter
	{
		public struct Definition
		{
			public static readonly string TableName = "PisCofins1100";
		}

		/// <summary>
		/// These are the column names, one per TableAdapterField below. The fields carry these
		/// strings as their names, not the property names, so renaming a property leaves the column
		/// name unchanged while editing a string here changes it.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DocDate = "DocDate";
			public static readonly string PeriodoApuracaoCredito = "PeriodoApuracaoCredito";
			public static readonly string IndicadorOrigemCredito = "IndicadorOrigemCredito";
			public static readonly string CnpjCedenteCredito = "CnpjCedenteCredito";
			public static readonly string TipoCredito = "TipoCredito";
			public static readonly string ValorCreditoApurado = "ValorCreditoApurado";
			public static readonly string ValorCreditoExtemporaneoApurado = "ValorCreditoExtemporaneoApurado";
			public static readonly string ValorTotalCreditoApurado = "ValorTotalCreditoApurado";
			public static readonly string ValorCreditoDescontoAnterior = "ValorCreditoDescontoAnterior";
			public static readonly string ValorCreditoRessarcimentoAnterior = "ValorCreditoRessarcimentoAnterior";
			public static readonly string ValorCreditoCompensacaoIntemediariaAnterior = "ValorCreditoCompensacaoIntemediariaAnterior";
			public static readonly string SaldoCreditoDisponivelEscrituracao = "SaldoCreditoDisponivelEscrituracao";
			public static readonly string ValorCreditoDescontoEscrituracao = "ValorCreditoDescontoEscrituracao";
			public static readonly string ValorCreditoRessarcimentoEscrituracao = "ValorCreditoRessarcimentoEscrituracao";
			public static readonly string ValorCreditoCompensacaoIntemediariaEscrituracao = "ValorCreditoCompensacaoIntemediariaEscrituracao";
			public static readonly string ValorCreditoTransferido = "ValorCreditoTransferido";
			public static readonly string ValorCreditoOutras = "ValorCreditoOutras";
			public static readonly string SaldoCreditoFim = "SaldoCreditoFim";
			public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
			public static readonly string UtilizarCreditoApuracao = "UtilizarCreditoApuracao";
			public static readonly string GeradoAutomatico = "GeradoAutomatico";
			public static readonly string PisCofinsSettingIdUsouCredito = "PisCofinsSettingIdUsouCredito";
			public static readonly string CreditoPeriodoAnterior = "CreditoPeriodoAnterior";
			public static readonly string SaldoCreditoUtilizar = "SaldoCreditoUtilizar";
		}

		/// <summary>
		/// These are the human-readable labels paired with each column. ValidarCampos puts them
		/// into its error messages, so this text is what a user reads when a required field is
		/// missing.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "Nº Entidade";
			public static readonly string DocDate = "Data de Operação";
			public static readonly string PeriodoApuracaoCredito = "Periodo de Apuracao de Crédito";
			public static readonly string IndicadorOrigemCredito = "Indicador de Origem de Crédito";
			public static readonly string CnpjCedenteCredito = "Cnpj da pessoa jurídica do Cedente do Crédito";
			public static readonly string TipoCredito = "Tipo de Crédito";
			public static readonly string ValorCreditoApurado = "Valor do Crédito Apurado";
			public static readonly string ValorCreditoExtemporaneoApurado = "Valor do Crédito Extemporâneo Apurado";
			public static readonly string ValorTotalCreditoApurado = "Valor Total do Crédito Apurado";
			public static readonly string ValorCreditoDescontoAnterior = "Valor do Crédito do Desconto Anterior";
			public static readonly string ValorCreditoRessarcimentoAnterior = "Valor do Crédito do Ressarcimento Anterior";
			public static readonly string ValorCreditoCompensacaoIntemediariaAnterior = "Valor do Crédito de Compensação Intemediária Anterior";
			public static readonly string SaldoCreditoDisponivelEscrituracao = "Saldo de Crédito Disponível Escrituracao";
			public static readonly string ValorCreditoDescontoEscrituracao = "Valor do Crédito Desconto no período da Escrituração";
			public static readonly string ValorCreditoRessarcimentoEscrituracao = "Valor do Crédito do Ressarcimento no período da Escrituração";
			public static readonly string ValorCreditoCompensacaoIntemediariaEscrituracao = "Valor do Crédito de Compensação Intemediária no período da Escrituração";
			public static readonly string ValorCreditoTransferido = "Valor do crédito transferido em evento de cisão, fusão ou incorporação";
			public static readonly string ValorCreditoOutras = "Valor do crédito utilizado por outras formas";
			public static readonly string SaldoCreditoFim = "Saldo de Créditos a utilizar em períodos futuros";
			public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
			public static readonly string UtilizarCreditoApuracao = "Utilizar Crédito Apuração";
			public static readonly string GeradoAutomatico = "Gerado Automatico";
			public static readonly string PisCofinsSettingIdUsouCredito = "Nª Periodo Usou Crédito";
			public static readonly string CreditoPeriodoAnterior = "Crédito Periodo Anterior";
			public static readonly string SaldoCreditoUtilizar = "Saldo Crédito a Utilizar no Período";
		}

		/// <summary>
		/// The identifier is the only field built with the longer overload and its extra arguments;
		/// every other field passes at most a name, a label and one further value.
		/// </summary>
		private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
		private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
		private readonly TableAdapterField m_PeriodoApuracaoCredito = new TableAdapterField(FieldsName.PeriodoApuracaoCredito, FieldsDescription.PeriodoApuracaoCredito, DbType.DateTime);
		private readonly TableAdapterField m_IndicadorOrigemCredito = new TableAdapterField(FieldsName.IndicadorOrigemCredito, FieldsDescription.IndicadorOrigemCredito, DbType.Int32);
		/// <summary>
		/// Unlike its neighbours, this field is built with a number in place of a DbType, and its
		/// property reads the value back through GetString.
		/// </summary>
		private readonly TableAdapterField m_CnpjCedenteCredito = new TableAdapterField(FieldsName.CnpjCedenteCredito, FieldsDescription.CnpjCedenteCredito, 20);
		private readonly TableAdapterField m_TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, DbType.Int32);
		private readonly TableAdapterField m_ValorCreditoApurado = new TableAdapterField(FieldsName.ValorCreditoApurado, FieldsDescription.ValorCreditoApurado, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoExtemporaneoApurado = new TableAdapterField(FieldsName.ValorCreditoExtemporaneoApurado, FieldsDescription.ValorCreditoExtemporaneoApurado, DbType.Decimal);
		private readonly TableAdapterField m_ValorTotalCreditoApurado = new TableAdapterField(FieldsName.ValorTotalCreditoApurado, FieldsDescription.ValorTotalCreditoApurado, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoDescontoAnterior = new TableAdapterField(FieldsName.ValorCreditoDescontoAnterior, FieldsDescription.ValorCreditoDescontoAnterior, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoRessarcimentoAnterior = new TableAdapterField(FieldsName.ValorCreditoRessarcimentoAnterior, FieldsDescription.ValorCreditoRessarcimentoAnterior, DbType.Decimal);
		/// <summary>
		/// The field and property names spell Intermediaria, while the FieldsName and
		/// FieldsDescription entries spell Intemediaria; the field's column name comes from the
		/// FieldsName string, so that spelling is the one the field carries.
		/// </summary>
		private readonly TableAdapterField m_ValorCreditoCompensacaoIntermediariaAnterior = new TableAdapterField(FieldsName.ValorCreditoCompensacaoIntemediariaAnterior, FieldsDescription.ValorCreditoCompensacaoIntemediariaAnterior, DbType.Decimal);
		private readonly TableAdapterField m_SaldoCreditoDisponivelEscrituracao = new TableAdapterField(FieldsName.SaldoCreditoDisponivelEscrituracao, FieldsDescription.SaldoCreditoDisponivelEscrituracao, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoDescontoEscrituracao = new TableAdapterField(FieldsName.ValorCreditoDescontoEscrituracao, FieldsDescription.ValorCreditoDescontoEscrituracao, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoRessarcimentoEscrituracao = new TableAdapterField(FieldsName.ValorCreditoRessarcimentoEscrituracao, FieldsDescription.ValorCreditoRessarcimentoEscrituracao, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoCompensacaoIntermediariaEscrituracao = new TableAdapterField(FieldsName.ValorCreditoCompensacaoIntemediariaEscrituracao, FieldsDescription.ValorCreditoCompensacaoIntemediariaEscrituracao, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoTransferido = new TableAdapterField(FieldsName.ValorCreditoTransferido, FieldsDescription.ValorCreditoTransferido, DbType.Decimal);
		private readonly TableAdapterField m_ValorCreditoOutras = new TableAdapterField(FieldsName.ValorCreditoOutras, FieldsDescription.ValorCreditoOutras, DbType.Decimal);
		private readonly TableAdapterField m_SaldoCreditoFim = new TableAdapterField(FieldsName.SaldoCreditoFim, FieldsDescription.SaldoCreditoFim, DbType.Decimal);
		private readonly TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
		/// <summary>
		/// GeradoAutomatico gets no default in the constructor, so until it is set it reads as
		/// whatever GetBool returns for an unset field.
		/// </summary>
		private readonly TableAdapterField m_UtilizarCreditoApuracao = new TableAdapterField(FieldsName.UtilizarCreditoApuracao, FieldsDescription.UtilizarCreditoApuracao, DbType.Boolean);
		private readonly TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
		private readonly TableAdapterField m_PisCofinsSettingIdUsouCredito = new TableAdapterField(FieldsName.PisCofinsSettingIdUsouCredito, FieldsDescription.PisCofinsSettingIdUsouCredito, DbType.Int32);
		private readonly TableAdapterField m_CreditoPeriodoAnterior = new TableAdapterField(FieldsName.CreditoPeriodoAnterior, FieldsDescription.CreditoPeriodoAnterior, DbType.Boolean);
		private readonly TableAdapterField m_SaldoCreditoUtilizar = new TableAdapterField(FieldsName.SaldoCreditoUtilizar, FieldsDescription.SaldoCreditoUtilizar, DbType.Decimal);

		public PisCofins1100() : base(Definition.TableName, false)
		{
			// Both events share the same handler, so ValidarCampos checks a record before it is
			// added and again before every update; an exception thrown there leaves the handler
			// and reaches whatever raised the event.
			OnBeforeAdd += PisCofins1100_OnBeforeAdd;
			OnBeforeUpdate += PisCofins1100_OnBeforeAdd;
			
			// These defaults are written into every new instance after the handlers are attached;
			// any later assignment replaces them.
			UtilizarCreditoApuracao = true;
			CreditoPeriodoAnterior = false;
		}

		/// <summary>
		/// The sender and event arguments are ignored; only the current instance's own fields are
		/// checked.
		/// </summary>
		private void PisCofins1100_OnBeforeAdd(object sender, TableAdapterEventArgs e)
		{
			ValidarCampos();
		}

		/// <summary>
		/// Checks only three fields and stops at the first failure, throwing a plain Exception
		/// whose message names the field's FieldsDescription label. The amounts, the CNPJ and the
		/// credit period are not checked, so a record whose amounts are all zero passes.
		/// </summary>
		private void ValidarCampos()
		{
			// DateTime.MinValue is treated as the absent value; any other date, however early,
			// passes.
			if (DocDate == DateTime.MinValue)
			{
				throw new Exception($"O campo [{FieldsDescription.DocDate}] é obrigatório");
			}
			// Only negative values count as missing: -1 fails, while 0 and every positive number
			// pass, whether or not they match an IndicadorOrigemCreditoEnum member.
			if (IndicadorOrigemCredito < 0)
			{
				throw new Exception($"O campo [{FieldsDescription.IndicadorOrigemCredito}] é obrigatório");
			}
			// The rule matches the indicator check above: a TipoCredito of 0 is accepted and only
			// values below zero are rejected.
			if (TipoCredito < 0)
			{
				throw new Exception($"O campo [{FieldsDescription.TipoCredito}] é obrigatório");
			}
		}

		/// <summary>
		/// this() runs first, so the validation handlers are attached and the two boolean defaults
		/// are written before CopyBy is called with the given record.
		/// </summary>
		public PisCofins1100(PisCofins1100 ppisCofins1100) : this()
		{
			CopyBy(ppisCofins1100);
		}

		/// <summary>
		/// Each property below wraps its field: the getter reads through a typed Get call, and the
		/// setter stores the value into the field's Value as given, with no range or consistency
		/// check.
		/// </summary>
		public int Id
		{
			get => m_Id.GetInt32();
			set => m_Id.Value = value;
		}

		public int EntidadeId
		{
			get => m_EntidadeId.GetInt32();
			set => m_EntidadeId.Value = value;
		}

		/// <summary>
		/// ValidarCampos compares this getter's result with DateTime.MinValue, so whatever
		/// GetDateTime returns for an unset field decides whether a record without a date is
		/// caught.
		/// </summary>
		public DateTime DocDate
		{
			get => m_DocDate.GetDateTime();
			set => m_DocDate.Value = value;
		}

		public DateTime PeriodoApuracaoCredito
		{
			get => m_PeriodoApuracaoCredito.GetDateTime();
			set => m_PeriodoApuracaoCredito.Value = value;
		}

		/// <summary>
		/// The indicator is held as a plain int rather than as IndicadorOrigemCreditoEnum, so any
		/// integer can be stored and the enum is not enforced at this point.
		/// </summary>
		public int IndicadorOrigemCredito
		{
			get => m_IndicadorOrigemCredito.GetInt32();
			set => m_IndicadorOrigemCredito.Value = value;
		}

		public string CnpjCedenteCredito
		{
			get => m_CnpjCedenteCredito.GetString();
			set => m_CnpjCedenteCredito.Value = value;
		}

		public int TipoCredito
		{
			get => m_TipoCredito.GetInt32();
			set => m_TipoCredito.Value = value;
		}

		public decimal ValorCreditoApurado
		{
			get => m_ValorCreditoApurado.GetDecimal();
			set => m_ValorCreditoApurado.Value = value;
		}

		public decimal ValorCreditoExtemporaneoApurado
		{
			get => m_ValorCreditoExtemporaneoApurado.GetDecimal();
			set => m_ValorCreditoExtemporaneoApurado.Value = value;
		}

		/// <summary>
		/// The total is a stored value only: the getter does not add ValorCreditoApurado and
		/// ValorCreditoExtemporaneoApurado, so keeping it in line with them is up to whoever sets
		/// it.
		/// </summary>
		public decimal ValorTotalCreditoApurado
		{
			get => m_ValorTotalCreditoApurado.GetDecimal();
			set => m_ValorTotalCreditoApurado.Value = value;
		}

		public decimal ValorCreditoDescontoAnterior
		{
			get => m_ValorCreditoDescontoAnterior.GetDecimal();
			set => m_ValorCreditoDescontoAnterior.Value = value;
		}

		public decimal ValorCreditoRessarcimentoAnterior
		{
			get => m_ValorCreditoRessarcimentoAnterior.GetDecimal();
			set => m_ValorCreditoRessarcimentoAnterior.Value = value;
		}

		public decimal ValorCreditoCompensacaoIntermediariaAnterior
		{
			get => m_ValorCreditoCompensacaoIntermediariaAnterior.GetDecimal();
			set => m_ValorCreditoCompensacaoIntermediariaAnterior.Value = value;
		}

		/// <summary>
		/// This balance, like SaldoCreditoFim and SaldoCreditoUtilizar, is stored rather than
		/// computed from the amounts around it.
		/// </summary>
		public decimal SaldoCreditoDisponivelEscrituracao
		{
			get => m_SaldoCreditoDisponivelEscrituracao.GetDecimal();
			set => m_SaldoCreditoDisponivelEscrituracao.Value = value;
		}

		public decimal ValorCreditoDescontoEscrituracao
		{
			get => m_ValorCreditoDescontoEscrituracao.GetDecimal();
			set => m_ValorCreditoDescontoEscrituracao.Value = value;
		}

		public decimal ValorCreditoRessarcimentoEscrituracao
		{
			get => m_ValorCreditoRessarcimentoEscrituracao.GetDecimal();
			set => m_ValorCreditoRessarcimentoEscrituracao.Value = value;
		}

		public decimal ValorCreditoCompensacaoIntermediariaEscrituracao
		{
			get => m_ValorCreditoCompensacaoIntermediariaEscrituracao.GetDecimal();
			set => m_ValorCreditoCompensacaoIntermediariaEscrituracao.Value = value;
		}

		public decimal ValorCreditoTransferido
		{
			get => m_ValorCreditoTransferido.GetDecimal();
			set => m_ValorCreditoTransferido.Value = value;
		}

		public decimal ValorCreditoOutras
		{
			get => m_ValorCreditoOutras.GetDecimal();
			set => m_ValorCreditoOutras.Value = value;
		}

		public decimal SaldoCreditoFim
		{
			get => m_SaldoCreditoFim.GetDecimal();
			set => m_SaldoCreditoFim.Value = value;
		}

		/// <summary>
		/// This integer identifier, like PisCofinsSettingIdUsouCredito, is stored as given; no
		/// lookup here checks that it refers to an existing record.
		/// </summary>
		public int PisCofinsSettingId
		{
			get => m_PisCofinsSettingId.GetInt32();
			set => m_PisCofinsSettingId.Value = value;
		}

		/// <summary>
		/// The constructor sets this to true, so a new record does not start from the field's unset
		/// value.
		/// </summary>
		public bool UtilizarCreditoApuracao
		{
			get => m_UtilizarCreditoApuracao.GetBool();
			set => m_UtilizarCreditoApuracao.Value = value;
		}
		public bool GeradoAutomatico
		{
			get => m_GeradoAutomatico.GetBool();
			set => m_GeradoAutomatico.Value = value;
		}
		public int PisCofinsSettingIdUsouCredito
		{
			get => m_PisCofinsSettingIdUsouCredito.GetInt32();
			set => m_PisCofinsSettingIdUsouCredito.Value = value;
		}
		/// <summary>
		/// The constructor sets this to false for every new record.
		/// </summary>
		public bool CreditoPeriodoAnterior
		{
			get => m_CreditoPeriodoAnterior.GetBool();
			set => m_CreditoPeriodoAnterior.Value = value;
		}
		public decimal SaldoCreditoUtilizar
		{
			get => m_SaldoCreditoUtilizar.GetDecimal();
			set => m_SaldoCreditoUtilizar.Value = value;
		}
	}
}
