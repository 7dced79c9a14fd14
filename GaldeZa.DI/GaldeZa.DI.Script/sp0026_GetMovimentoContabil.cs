/*
 * Wraps the Sp_GetMovimentoContabil procedure as a set of typed TableAdapterField parameters. Each
 * parameter is reached through a property whose setter stores into the field's Value and whose
 * getter converts it back with GetString, GetInt32 or GetDateTime. The constructor fills Usuario
 * and Computador from the connection's user and the local machine, so an instance can only be
 * built once Connection.Instance has its ConnectionParameter ready. Entidade, MatrizConsolidadora,
 * the DataIni/DataFin and AccountIni/AccountFin pairs and the two remaining Int32 values get
 * values only through their setters.
 */
using Ionic.Zlib;
using Obberel.DI;
using Obberel.DI.B1.Users;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.Script
{
    public class sp0026_GetMovimentoContabil : TaxOneStoredProcedure
    {
        /// <summary>
        /// Each string is the first constructor argument of the matching field below, so changing
        /// one renames only that parameter.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string AccountIni = "AccountIni";
            public static readonly string AccountFin = "AccountFin";
            public static readonly string filtrarPelaDataDocumento = "filtrarPelaDataDocumento";
            public static readonly string SomenteContasComMovimento = "SomenteContasComMovimento";

        }

        /// <summary>
        /// Second constructor argument of each field; in this class every entry is the same text as
        /// its FieldsName counterpart.
        /// </summary>
        public struct FieldsDescription
        {
          
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string MatrizConsolidadora = "MatrizConsolidadora";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string AccountIni = "AccountIni";
            public static readonly string AccountFin = "AccountFin";
            public static readonly string filtrarPelaDataDocumento = "filtrarPelaDataDocumento";
            public static readonly string SomenteContasComMovimento = "SomenteContasComMovimento";

        }

        /// <summary>
        /// Built with the integer overload (200) instead of a DbType, like the two account fields;
        /// its value is read back with GetString.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(
                                                FieldsName.Computador,
                                                FieldsDescription.Computador,
                                                200); //<---- será passado por .NET (usar MachineName)

        /// <summary>
        /// Int32 field holding the internal user key that SetDefaulValues looks up, or 0 when that
        /// lookup fails.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(
                                                FieldsName.Usuario,
                                                FieldsDescription.Usuario,
                                                System.Data.DbType.Int32);

        private TableAdapterField m_MatrizConsolidadora = new TableAdapterField(
                                                FieldsName.MatrizConsolidadora,
                                                FieldsDescription.MatrizConsolidadora,
                                                System.Data.DbType.Int32);

        private TableAdapterField m_Entidade = new TableAdapterField(
                                                FieldsName.Entidade,
                                                FieldsDescription.Entidade,
                                                System.Data.DbType.Int32);

        /// <summary>
        /// DataIni and DataFin are independent DateTime fields; nothing in this class checks that
        /// DataIni is not after DataFin.
        /// </summary>
        private TableAdapterField m_DataIni = new TableAdapterField(
                                                FieldsName.DataIni,
                                                FieldsDescription.DataIni,
                                                System.Data.DbType.DateTime);

        private TableAdapterField m_DataFin = new TableAdapterField(
                                                FieldsName.DataFin,
                                                FieldsDescription.DataFin,
                                                System.Data.DbType.DateTime);

        /// <summary>
        /// AccountIni and AccountFin use the integer overload with 30, where the computer field
        /// uses 200; both are read back as strings.
        /// </summary>
        private TableAdapterField m_AccountIni = new TableAdapterField(
                                            FieldsName.AccountIni,
                                            FieldsDescription.AccountIni,
                                            30);

        private TableAdapterField m_AccountFin = new TableAdapterField(
                                            FieldsName.AccountFin,
                                            FieldsDescription.AccountFin,
                                            30);

        /// <summary>
        /// Kept as Int32 rather than bool, so the matching property takes and returns an int.
        /// </summary>
        private TableAdapterField m_filtrarPelaDataDocumento = new TableAdapterField(
                                            FieldsName.filtrarPelaDataDocumento,
                                            FieldsDescription.filtrarPelaDataDocumento,
                                            System.Data.DbType.Int32);

        private TableAdapterField m_SomenteContasComMovimento = new TableAdapterField(
                                            FieldsName.SomenteContasComMovimento,
                                            FieldsDescription.SomenteContasComMovimento,
                                            System.Data.DbType.Int32);
        /// <summary>
        /// Field initializers run before this body, so every TableAdapterField already exists when
        /// SetDefaulValues assigns to it.
        /// </summary>
        public sp0026_GetMovimentoContabil()
            : base("Sp_GetMovimentoContabil", "sp0026_GetMovimentoContabil")
        {
            // Runs on every construction and reads Connection.Instance; values set later through
            // Usuario or Computador replace these defaults, since nothing in this class sets them
            // again.
            SetDefaulValues();
        }

        /// <summary>
        /// Like every property here it has no storage of its own: the setter writes the field's
        /// Value and the getter converts that Value back.
        /// </summary>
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

        public int MatrizConsolidadora
        {
            get { return m_MatrizConsolidadora.GetInt32(); }
            set { m_MatrizConsolidadora.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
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

        public string AccountIni
        {
            get { return m_AccountIni.GetString(); }
            set { m_AccountIni.Value = value; }
        }

        public string AccountFin
        {
            get { return m_AccountFin.GetString(); }
            set { m_AccountFin.Value = value; }
        }

        public int filtrarPelaDataDocumento
        {
            get { return m_filtrarPelaDataDocumento.GetInt32(); }
            set { m_filtrarPelaDataDocumento.Value = value; }
        }

        public int SomenteContasComMovimento
        {
            get { return m_SomenteContasComMovimento.GetInt32(); }
            set { m_SomenteContasComMovimento.Value = value; }
        }

        /// <summary>
        /// Fills the two identity parameters: Usuario gets the internal key of the user named in
        /// the connection parameters, Computador gets the machine name.
        /// </summary>
        private void SetDefaulValues()
        {
            // The User object is bound to the company database from the same connection parameters
            // that supply the user name below.
            User user = new User(Connection.Instance.ConnectionParameter.CompanyDb);
            // Starts at 0 so that, when GetByKey returns false, Usuario is set to 0 rather than
            // keeping an earlier value.
            var InternalUser = 0;
            if (user.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                // Example: if GetByKey finds the connection's user and its InternalK is 12,
                // Usuario becomes 12; if it is not found, Usuario stays 0.
                InternalUser = user.InternalK;
            }
            this.Usuario = InternalUser;
            // Environment.MachineName is the NetBIOS name of the local computer running this code.
            this.Computador = System.Environment.MachineName;
        }

    }
}
