/*
 * Describes a call to a procedure that takes a computer, a user, an entity, an operation code, a
 * date range and an escrituracao number, each stored in a TableAdapterField. Computador and
 * Usuario fill themselves: SetDefaulValue writes the machine name and the InternalK of the User
 * that B1Helper.GetUser returns for the connection's user name and company database.
 * SetDefaulValue runs in the constructor and again inside Execute, so those two values are
 * refreshed before every normal run. ExecuteSemValoresPadrao skips that refresh and keeps whatever
 * the caller assigned.
 */
using Obberel.DI;
using System;
using System.Data;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;

namespace GaldeZa.DI.Script
{
    public class sp0001_MovFiscalECF : TaxOneStoredProcedure
    {
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        /// <summary>
        /// Usuario holds the user's InternalK, not the login name.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_Op = new TableAdapterField(FieldsName.Op, FieldsDescription.Op, 1);
        private TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, DbType.DateTime);
        private TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, DbType.DateTime);
        private TableAdapterField m_Escrituracao = new TableAdapterField(FieldsName.Escrituracao, FieldsDescription.Escrituracao, DbType.Int32);

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Op = "Op";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string Escrituracao = "Escrituracao";
        }
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string Op = "Op";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string Escrituracao = "Escrituracao";
        }

        /// <summary>
        /// Because SetDefaulValue runs here, Connection.Instance and its ConnectionParameter must
        /// be non-null when an instance is built. Each construction also does a user lookup through
        /// B1Helper.GetUser.
        /// </summary>
        public sp0001_MovFiscalECF() : base("sp_MovFiscalECF", "sp0001_0_MovFiscalECF")
        {
            SetDefaulValue();
        }
        /// <summary>
        /// Overwrites Computador and Usuario, so any value a caller put in them is lost each time
        /// this runs. The user is looked up by the connection's UserName within its CompanyDb.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = Environment.MachineName;

            var instance = Connection.Instance;
            User user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, instance.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;
        }

        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
        public string Op
        {
            get { return m_Op.GetString(); }
            set { m_Op.Value = value; }
        }
        public DateTime DataIni
        {
            get { return m_DataIni.GetDateTime(); }
            set { m_DataIni.Value = value; }
        }
        public DateTime DataFin
        {
            get { return m_DataFin.GetDateTime(); }
            set { m_DataFin.Value = value; }
        }
        public int Escrituracao
        {
            get { return m_Escrituracao.GetInt32(); }
            set { m_Escrituracao.Value = value; }
        }
        /// <summary>
        /// Calls the base Execute directly and skips SetDefaulValue. A Computador or Usuario set
        /// after construction therefore reaches the call unchanged.
        /// </summary>
        public bool ExecuteSemValoresPadrao(bool comResultado = true)
        {

            return base.Execute(comResultado);
        }
        /// <summary>
        /// Refreshes Computador and Usuario first, so on this path their setters have no lasting
        /// effect. For example, setting Usuario = 5 and then calling Execute sends the current
        /// user's InternalK instead of 5.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            SetDefaulValue();
            return base.Execute(withResult);
        }
    }
}
