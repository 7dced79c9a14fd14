/*
 * Derives from TaxOneStoredProcedure and holds eight parameters, each in a private
 * TableAdapterField behind a property that reads with GetString, GetInt32, GetBool or GetDateTime
 * and writes Value. The constructor sends "Sp_GetImpostoRetido" and the class name to the base,
 * then presets Computador to the machine name and Usuario to the InternalK of the user that
 * B1Helper returns for the connection's UserName and CompanyDb. The other six parameters, among
 * them WtTypeId, Consolidado and TipoData, are set only through their properties.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0531_GetImpostoRetido : TaxOneStoredProcedure
    {
        /// <summary>
        /// Computador, WtTypeId and TipoData are built with numbers (200, 1000 and 1) instead of a
        /// DbType, and these three are exactly the string-typed properties.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_WtTypeId = new TableAdapterField(FieldsName.WtTypeId, FieldsDescription.WtTypeId, 1000);
        /// <summary>
        /// This is the only Boolean parameter, and its getter goes through GetBool.
        /// </summary>
        private TableAdapterField m_Consolidado = new TableAdapterField(FieldsName.Consolidado, FieldsDescription.Consolidado, DbType.Boolean);
        private TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, DbType.DateTime);
        private TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, DbType.DateTime);
        /// <summary>
        /// TipoData is string-backed with the number 1 here, whereas sp0532_2_GetRetencaoDirf
        /// declares its TipoData with DbType.Int32.
        /// </summary>
        private TableAdapterField m_TipoData = new TableAdapterField(FieldsName.TipoData, FieldsDescription.TipoData, 1);


        #region Struct's

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string WtTypeId = "WtTypeId";
            public static readonly string Consolidado = "Consolidado";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TipoData = "TipoData";
        }

        /// <summary>
        /// Every description matches its FieldsName entry string for string.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string WtTypeId = "WtTypeId";
            public static readonly string Consolidado = "Consolidado";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TipoData = "TipoData";
        }

        #endregion

        public sp0531_GetImpostoRetido()
            : base("Sp_GetImpostoRetido", new string[] { "sp0531_GetImpostoRetido" })
        {
            // C# runs field initializers before the base constructor, so all eight fields exist
            // when SetDefaultValues writes to them.
            SetDefaultValues();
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

        public string WtTypeId
        {
            get { return m_WtTypeId.GetString(); }
            set { m_WtTypeId.Value = value; }
        }

        public bool Consolidado
        {
            get { return m_Consolidado.GetBool(); }
            set { m_Consolidado.Value = value; }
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

        public string TipoData
        {
            get { return m_TipoData.GetString(); }
            set { m_TipoData.Value = value; }
        }

        private void SetDefaultValues()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection conn = Connection.Instance;
            // This needs Connection.Instance and its ConnectionParameter in place; if GetUser
            // yields null, reading InternalK throws and the object is never built.
            User user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

            // Both defaults can still be replaced afterwards through the Computador and Usuario
            // setters.
            m_Usuario.Value = user.InternalK;
        }
    }
}
