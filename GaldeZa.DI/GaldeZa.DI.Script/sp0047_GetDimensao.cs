/*
 * Wraps Sp_GetDimensao with Computador, Usuario and Entidade parameters. Execute calls
 * SetDefaulValue immediately before base.Execute, so Computador and Usuario are re-read from the
 * machine name and the current connection's user on each run. This overwrites anything set through
 * their properties, so callers only effectively choose Entidade.
 */
using Obberel.DI;
using System;
using System.Text;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
	public class sp0047_GetDimensao : TaxOneStoredProcedure
	{
        public struct FieldsName
        {
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
		}

		public struct FieldsDescription
		{
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuário";
			public static readonly string Entidade = "Entidade";
		}

		/// <summary>
		/// Readonly applies to the field references only; each Value is still replaced by setters
		/// and SetDefaulValue.
		/// </summary>
		readonly TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
		readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
		readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);

		public sp0047_GetDimensao() : base("Sp_GetDimensao", new string[] { "sp0047_GetDimensao" }) { }

		public void SetDefaulValue()
		{
			m_Computador.Value = System.Environment.MachineName;
			Connection connection = Connection.Instance;
			var _user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connection.ConnectionParameter.CompanyDb);
			m_Usuario.Value = _user.InternalK;
		}

		/// <summary>
		/// Defaults are written immediately before the base run, so they reflect the current
		/// machine and connected user.
		/// </summary>
		public override bool Execute(bool withResult = true)
		{
			SetDefaulValue();
			return base.Execute(withResult);
		}

		/// <summary>
		/// Assignments through this setter or Usuario do not survive Execute, which calls
		/// SetDefaulValue first.
		/// </summary>
		public string Computador { get { return m_Computador.GetString(); } set { m_Computador.Value = value; } }

		public int Usuario { get { return m_Usuario.GetInt32(); } set { m_Usuario.Value = value; } }

		public int Entidade { get { return m_Entidade.GetInt32(); } set { m_Entidade.Value = value; } }
	}
}
