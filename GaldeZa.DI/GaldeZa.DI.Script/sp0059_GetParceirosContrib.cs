/*
 * Wraps Sp_GetParceirosContrib with computer, user, entity and a date range. The constructor does
 * not set Computador or Usuario. The Execute override fills them from the machine name and the
 * connected user just before running. Two ExecuteSemValorPadrao overloads run the base without
 * that filling and discard its bool result. ObterIdUsuarioCorrente exposes the same user lookup
 * without needing an instance.
 */
using System;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Script
{
    public class sp0059_GetParceirosContrib : TaxOneStoredProcedure
    {
        /// <summary>
        /// Fields are readonly: the references are fixed and only their Value changes through the
        /// properties.
        /// </summary>
        readonly TableAdapterField m_Computador = new TableAdapterField(sp0059_GetParceirosContrib.FieldsName.Computador, sp0059_GetParceirosContrib.FieldsDescription.Computador, 100);
        readonly TableAdapterField m_Usuario = new TableAdapterField(sp0059_GetParceirosContrib.FieldsName.Usuario, sp0059_GetParceirosContrib.FieldsDescription.Usuario, System.Data.DbType.Int32);
        readonly TableAdapterField m_Entidade = new TableAdapterField(sp0059_GetParceirosContrib.FieldsName.Entidade, sp0059_GetParceirosContrib.FieldsDescription.Entidade, System.Data.DbType.Int32);
        readonly TableAdapterField m_DataInicial = new TableAdapterField(sp0059_GetParceirosContrib.FieldsName.DataInicial, sp0059_GetParceirosContrib.FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        readonly TableAdapterField m_DataFinal = new TableAdapterField(sp0059_GetParceirosContrib.FieldsName.DataFinal, sp0059_GetParceirosContrib.FieldsDescription.DataFinal, System.Data.DbType.DateTime);

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        /// <summary>
        /// Labels for the fields; Usuario's label carries an accent while its name in FieldsName
        /// does not.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public sp0059_GetParceirosContrib() :
            base("Sp_GetParceirosContrib", new string[] { "sp0059_GetParceirosContrib" })
        {
        }
        /// <summary>
        /// Same lookup as ObterIdUsuarioCorrente, but also writes the machine name into Computador
        /// and the user's InternalK into Usuario, replacing caller values.
        /// </summary>
        public void SetDefaulValue()
        {
            this.m_Computador.Value = Environment.MachineName;
            Obberel.DI.Connection conn = Obberel.DI.Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            this.m_Usuario.Value = user.InternalK;
        }

        /// <summary>
        /// Static, so callers can get the connected user's InternalK without building or altering a
        /// wrapper; it depends on Connection.Instance being set up.
        /// </summary>
        internal static int ObterIdUsuarioCorrente()
        {
            Obberel.DI.Connection conn = Obberel.DI.Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            return user.InternalK;
        }

        /// <summary>
        /// Filling happens here rather than in the constructor, so Computador and Usuario set
        /// through properties are overwritten on every Execute.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            this.SetDefaulValue();
            return base.Execute(withResult);
        }

        /// <summary>
        /// Runs without a result set and without filling defaults; a no-argument call binds to this
        /// overload rather than the optional-parameter one below.
        /// </summary>
        public void ExecuteSemValorPadrao()
        {
            base.Execute(withResult: false);
        }

        public int Usuario
        {
            get { return this.m_Usuario.GetInt32(); }
            set { this.m_Usuario.Value = value; }
        }
        public int Entidade
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
        }
        public string Computador
        {
            get { return this.m_Computador.GetString(); }
            set { this.m_Computador.Value = value; }
        }

        /// <summary>
        /// Reached only with an explicit argument, since a no-argument call picks the parameterless
        /// overload; it keeps caller values and drops the base's bool.
        /// </summary>
        public void ExecuteSemValorPadrao(bool comResultado = true)
        {
            base.Execute(comResultado);
        }

        public DateTime DataInicial
        {
            get { return this.m_DataInicial.GetDateTime(); }
            set { this.m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return this.m_DataFinal.GetDateTime(); }
            set { this.m_DataFinal.Value = value; }
        }
    }
}
