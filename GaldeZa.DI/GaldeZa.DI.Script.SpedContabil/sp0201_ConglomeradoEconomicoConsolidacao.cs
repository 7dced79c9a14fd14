/*
 * Wraps the sp_ConglomeradoEconomicoConsolidacao stored procedure with three parameter fields: a
 * machine name, a user code and a K030 period. The constructor fills the first two right away. It
 * looks up the connected user in the company database and reads the local machine name.
 * PeriodoK030 is left for the caller to set before the procedure is run.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Users;
using System;
using System.Text;

namespace GaldeZa.DI.Script.SpedContabil
{
    public class sp0201_ConglomeradoEconomicoConsolidacao : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string PeriodoK030 = "PeriodoK030";
        }

        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, 100);
        private TableAdapterField m_PeriodoK030 = new TableAdapterField(FieldsName.PeriodoK030, null, System.Data.DbType.Int32);

        public sp0201_ConglomeradoEconomicoConsolidacao() : base("sp_ConglomeradoEconomicoConsolidacao", "sp0201_ConglomeradoEconomicoConsolidacao")
        {
            SetDefaulValues();
        }

        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public int PeriodoK030
        {
            get { return m_PeriodoK030.GetInt32(); }
            set { m_PeriodoK030.Value = value; }
        }

        private void SetDefaulValues()
        {
            // Connection.Instance.ConnectionParameter is read here, so its company database and
            // user name must be in place before this object is created.
            BusinessObject usuario = new User(Connection.Instance.ConnectionParameter.CompanyDb);

            int codigoUsuario = 0;

            // If the lookup by user name fails, codigoUsuario stays 0 and the string "0" is sent
            // as Usuario.
            if (usuario.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                codigoUsuario = ((User)usuario).InternalK;
            }

            // The numeric user code is converted to text because the Usuario property is typed as
            // string.
            Usuario = Convert.ToString(codigoUsuario);
            Computador = System.Environment.MachineName;

        }
    }
}
