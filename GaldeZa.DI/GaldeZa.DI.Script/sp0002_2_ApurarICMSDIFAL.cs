/*
 * Wraps the ApurarICMSDIFAL procedure with the same four parameters and status checks as the IPI
 * wrapper. Each typed property reads and writes its own TableAdapterField, and the constructor
 * fills Computador and Usuario. Before base.Execute, ValidField loads the ApuracaoPeriodo for
 * PeriodoApuracao and throws when Processo asks for a status change the stored period cannot take.
 * A rejected request never calls the base.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using System;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.Script
{
    public class sp0002_2_ApurarICMSDIFAL : TaxOneStoredProcedure
	{
		public struct FieldsName
        {
			public static readonly string PeriodoApuracao = "PeriodoApuracao";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Processo = "Processo";
		}

		TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, null, System.Data.DbType.Int32);
		TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
		TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
		TableAdapterField m_Processo = new TableAdapterField(FieldsName.Processo, null, System.Data.DbType.Int32);

        public sp0002_2_ApurarICMSDIFAL() : base("ApurarICMSDIFAL", new string[] { "sp0002_2_ApurarICMSDIFAL" })
        {
			// Runs at construction, so setting Computador or Usuario afterwards overrides these
			// defaults.
			SetDefaulValue();
		}

		public void SetDefaulValue()
        {
			Computador = System.Environment.MachineName;
			User user = new User(Connection.Instance.ConnectionParameter.CompanyDb);
			// When GetByKey returns false, Usuario is left unassigned.
			if (user.GetByKey(Connection.Instance.ConnectionParameter.UserName))
			{
				Usuario = user.InternalK;
			}
		}

		/// <summary>
		/// Fechado in Processo triggers the closing check and Aberto the reopening check; other
		/// values reach base.Execute unchecked.
		/// </summary>
		private void ValidField()
        {
			if (Processo == StatusPeriodoEnum.Fechado)
			{
				ValidFieldEncerramento();
			}

			if (Processo == StatusPeriodoEnum.Aberto)
			{
				ValidFieldReabertura();
			}

		}

		/// <summary>
		/// Needs a period whose status is not Aberto and for which IsLastPeriodClosed returns true;
		/// otherwise it throws.
		/// </summary>
		private void ValidFieldReabertura()
		{
			var _apuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(PeriodoApuracao, "Período Apuracao");
			if (_apuracao.StatusEnum == StatusPeriodoEnum.Aberto)
				throw new Exception("Para reabrir o Período de Apuração é necessário que o periodo esteja fechado.");

			if (!_apuracao.IsLastPeriodClosed(_apuracao.Entidade, _apuracao.Imposto, PeriodoApuracao))
				throw new Exception("Existem período superiores a esse aberto.");
		}

		/// <summary>
		/// Needs a period whose status is not Fechado and for which IsLastPeriodOpen returns true;
		/// otherwise it throws.
		/// </summary>
		private void ValidFieldEncerramento()
		{
			var _apuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(PeriodoApuracao, "Período de Apuração");
			if (_apuracao.StatusEnum == StatusPeriodoEnum.Fechado)
				throw new Exception("Para encerrar o Período de Apuração é necessário que o periodo esteja em aberto.");

			if (!_apuracao.IsLastPeriodOpen(_apuracao.Entidade, _apuracao.Imposto, PeriodoApuracao))
				throw new Exception("O Período de Apuração é inválido.");
		}

		public override bool Execute(bool withResult = true)
		{
			ValidField();
			return base.Execute(withResult);
		}

		public int PeriodoApuracao {
			get {
				return m_PeriodoApuracao.GetInt32(); 
			} set { 
				m_PeriodoApuracao.Value = value; 
			} 
		}

		public string Computador { 
			get { 
				return m_Computador.GetString(); 
			} set { 
				m_Computador.Value = value; 
			} 
		}

		public int Usuario { 
			get { 
				return m_Usuario.GetInt32(); 
			} set { 
				m_Usuario.Value = value; 
			} 
		}

		/// <summary>
		/// The enum travels as its integer value in an Int32 field.
		/// </summary>
		public StatusPeriodoEnum Processo { 
			get { 
				return (StatusPeriodoEnum)m_Processo.GetInt32(); 
			} set { 
				m_Processo.Value = (int)value; 
			} 
		}

	}
}
