/*
 * Wraps Sp_GetMovimentoCartao with a machine name, a user key, an entity and a date range. The
 * constructor calls SetDefaulValue once. That call fills Computador from the machine name and
 * Usuario from the user that B1Helper.GetUser returns for the current connection. Callers then
 * supply Entidade, DataIni and DataFin through the typed properties, and Execute is inherited
 * unchanged.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System;

namespace GaldeZa.DI.Script
{
    public class sp0042_GetMovCartao : TaxOneStoredProcedure
	{
		public struct FieldsName
        {
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataIni = "DataIni";
			public static readonly string DataFin = "DataFin";
		}

		public struct FieldsDescription
		{
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataIni = "DataIni";
			public static readonly string DataFin = "DataFin";
		}

		/// <summary>
		/// No public property exposes this field, so within this class only SetDefaulValue writes
		/// it.
		/// </summary>
		TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
		TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
		TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
		TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, System.Data.DbType.DateTime);
		TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, System.Data.DbType.DateTime);

        public sp0042_GetMovCartao() : base("Sp_GetMovimentoCartao", new string[] { "sp0042_GetMovCartao" })
        {
			// Runs once here, so a later Usuario assignment replaces the connected user's key for
			// the run.
			SetDefaulValue();
		}

        public void SetDefaulValue()
        {
			m_Computador.Value = System.Environment.MachineName;
			Connection connection = Connection.Instance;
			var _user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connection.ConnectionParameter.CompanyDb);
			m_Usuario.Value = _user.InternalK;
		}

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

		/// <summary>
		/// Sent as a DbType.DateTime value; this class does not compare it with DataFin, so a start
		/// after the end reaches the procedure as given.
		/// </summary>
		public DateTime DataIni 
		{ 
			get { 
				return m_DataIni.GetDateTime(); 
			} set { 
				m_DataIni.Value = value; 
			} 
		}

		public DateTime DataFin { 
			get { 
				return m_DataFin.GetDateTime(); 
			} set { 
				m_DataFin.Value = value; 
			} 
		}
	}
}
