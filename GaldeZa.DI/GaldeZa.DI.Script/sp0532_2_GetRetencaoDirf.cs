/*
 * Derives from TaxOneStoredProcedure and keeps six parameters in private TableAdapterField
 * objects, each wrapped by a property that reads with GetString, GetInt32 or GetDateTime and
 * writes Value. The constructor passes "GetRetencaoDirf" and the class name to the base, then
 * SetDefaulValues sets Computador to the machine name and Usuario to the InternalK of the user
 * that B1Helper finds for the connection's UserName and CompanyDb. Entidade, DataIni, DataFin and
 * TipoData are filled only through their properties.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;
using Obberel.Framework;

namespace GaldeZa.DI.Script
{


    public class sp0532_2_GetRetencaoDirf : TaxOneStoredProcedure
    {
        /// <summary>
        /// This is the lone field built with a number, 200, rather than a DbType, and it backs the
        /// one string property.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, DbType.DateTime);
        private TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, DbType.DateTime);
        /// <summary>
        /// TipoData is Int32 here, unlike the string-typed TipoData in sp0531_GetImpostoRetido.
        /// </summary>
        private TableAdapterField m_TipoData = new TableAdapterField(FieldsName.TipoData, FieldsDescription.TipoData, DbType.Int32);


        #region Struct's

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TipoData = "TipoData";
        }

        /// <summary>
        /// These are identical to FieldsName, so every field's name and description are the same
        /// string.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string TipoData = "TipoData";
        }

        #endregion

        public sp0532_2_GetRetencaoDirf()
            : base("GetRetencaoDirf", new string[] { "sp0532_2_GetRetencaoDirf" })
        {
            // Field initializers run before the base constructor, so the fields exist by the time
            // the defaults are written.
            SetDefaulValues();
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

        public int TipoData
        {
            get { return m_TipoData.GetInt32(); }
            set { m_TipoData.Value = value; }
        }

        private void SetDefaulValues()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection conn = Connection.Instance;
            // This requires Connection.Instance with a ConnectionParameter; a null user from
            // GetUser would throw at InternalK and fail construction.
            User user = B1Helper.GetUser(conn.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

            m_Usuario.Value = user.InternalK;
        }

    }
}
