/*
 * Holds Computador, Usuario and Entidade for sp_GetMunicipio in TableAdapterField instances behind
 * properties. The constructor fills nothing. Computador and Usuario get the machine name and the
 * connection user's InternalK only inside Execute, which overwrites any caller values on every
 * run.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using System;
using System.Text;

namespace GaldeZa.DI.Script
{
    public class sp0004_GetMunicipio : GaldeZaStoredProcedure
    {
        public sp0004_GetMunicipio() : base("sp_GetMunicipio", new[] { "sp0004_GetMunicipio" })
        {
        }

        #region FieldDefinition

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
        #endregion
        
        #region Properties

        private readonly TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
         

        #endregion


        /// <summary>
        /// Public, so a caller can fill and read the defaults before Execute. Execute repeats it in
        /// any case.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;
            Connection connect = Connection.Instance;
            User user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connect.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;
        }

        /// <summary>
        /// Entidade is the only caller-set value that survives into the call unchanged.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            SetDefaulValue();
            return base.Execute(withResult);
        }
    }

}
