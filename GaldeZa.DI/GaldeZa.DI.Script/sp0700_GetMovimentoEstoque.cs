/*
 * Wraps Sp_GetMovimentoEstoque with five parameters: a machine name, a user key, an entity and a
 * DataInicio–DataFim range. The constructor calls SetDefaulValue once to fill Computador and
 * Usuario from the machine name and the current connection's user. Callers set Entidade and the
 * two dates through the typed properties before the inherited Execute runs. Computador has no
 * public property, so only SetDefaulValue writes it.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System;

namespace GaldeZa.DI.Script
{
    public class sp0700_GetMovimentoEstoque : TaxOneStoredProcedure
	{
        public struct FieldsName
        {
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicio = "DataInicio";
			public static readonly string DataFim = "DataFim";
		}

		public struct FieldsDescription
		{
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicio = "Data Início";
			public static readonly string DataFim ="Data Final";
		}

		TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
		TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
		TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
		/// <summary>
		/// The date fields use DbType.DateTime, and this class never compares the two, so the order
		/// of DataInicio and DataFim is left to the caller.
		/// </summary>
		TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, System.Data.DbType.DateTime);
		TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, System.Data.DbType.DateTime);

        public sp0700_GetMovimentoEstoque() : base("Sp_GetMovimentoEstoque", new string[] { "sp0700_GetMovimentoEstoque" })
        {
			SetDefaulValue();
		}

        /// <summary>
        /// Public, so calling it again re-reads the machine name and user key, replacing any
        /// Usuario assigned since construction.
        /// </summary>
        public void SetDefaulValue()
        {
			m_Computador.Value = System.Environment.MachineName;
			Connection connection = Connection.Instance;
			var _user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connection.ConnectionParameter.CompanyDb);
			m_Usuario.Value = _user.InternalK;
		}

		/// <summary>
		/// A value set here replaces the key that SetDefaulValue took from the connected user.
		/// </summary>
		public int Usuario { get { 
				return m_Usuario.GetInt32(); 
			} set { 
				m_Usuario.Value = value; 
			} 
		}

		public int Entidade { 
			get { 
				return (int)m_Entidade.GetInt32(); 
			} set { 
				m_Entidade.Value = value; 
			} 
		}

		public DateTime DataInicio 
		{ 
			get { 
				return m_DataInicio.GetDateTime(); 
			} set { 
				m_DataInicio.Value = value; 
			} 
		}

		public DateTime DataFim { 
			get { 
				return m_DataFim.GetDateTime(); 
			} set { 
				m_DataFim.Value = value; 
			} 
		}

	}
}
