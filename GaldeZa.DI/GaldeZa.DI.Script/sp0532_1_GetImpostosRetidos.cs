/*
 * Wraps GetImpostosRetidos with five parameters: a machine name, a user key, an entity, and start
 * and end dates. The constructor calls the private SetDefaulValues, which fills Computador and
 * Usuario once from the machine name and the current connection's user. All five properties are
 * public, so any of them may be reassigned before the inherited Execute runs.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0532_1_GetImpostosRetidos : TaxOneStoredProcedure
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

		private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
		private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
		private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
		private TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, System.Data.DbType.DateTime);
		private TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, System.Data.DbType.DateTime);

		public sp0532_1_GetImpostosRetidos() : base("GetImpostosRetidos", new string[] { "sp0532_1_GetImpostosRetidos" })
        {
			// Defaults are set once here, so a later Computador or Usuario assignment is what the
			// procedure receives.
			SetDefaulValues();
		}

		public string Computador { get { return m_Computador.GetString(); } set { m_Computador.Value = value; } }

		public int Usuario { get { return m_Usuario.GetInt32(); } set { m_Usuario.Value = value; } }

		public int Entidade { get { return m_Entidade.GetInt32(); } set { m_Entidade.Value = value; } }

		/// <summary>
		/// Stored as DbType.DateTime; nothing here checks DataIni against DataFin, so an inverted
		/// range is passed on unchanged.
		/// </summary>
		public System.DateTime DataIni { get { return m_DataIni.GetDateTime(); } set { m_DataIni.Value = value; } }

		public System.DateTime DataFin { get { return m_DataFin.GetDateTime(); } set { m_DataFin.Value = value; } }

		private void SetDefaulValues()
        {
			m_Computador.Value = System.Environment.MachineName;
			var _connection = Connection.Instance;
			// One local connection reference supplies both the user name and the company database
			// for the lookup, and the user's InternalK becomes the Usuario parameter.
			var _user = B1Helper.GetUser(_connection.ConnectionParameter.UserName, _connection.ConnectionParameter.CompanyDb);
			m_Usuario.Value = _user.InternalK;
		}
	}
}
