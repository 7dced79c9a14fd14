/*
 * Derives from TaxOneStoredProcedure and stores seven parameters in private TableAdapterField
 * objects, each behind a property that reads with GetString, GetInt32 or GetDateTime and writes
 * Value. The constructor passes "GetMovDCTF" and the class name to the base, then SetDefaultValues
 * puts the machine name in Computador and, in Usuario, the InternalK of the user that B1Helper
 * finds for the connection's UserName and CompanyDb. Entidade, TipoDt, DataIni, DataFin and
 * OrigemProcesso are left for callers to set.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0542_GetMovDctf : TaxOneStoredProcedure
    {
        /// <summary>
        /// Computador is the only field given a number, 200, instead of a DbType, and the only
        /// string property.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_TipoDt = new TableAdapterField(FieldsName.TipoDt, FieldsDescription.TipoDt, DbType.Int32);
        private TableAdapterField m_DataIni = new TableAdapterField(FieldsName.DataIni, FieldsDescription.DataIni, DbType.DateTime);
        private TableAdapterField m_DataFin = new TableAdapterField(FieldsName.DataFin, FieldsDescription.DataFin, DbType.DateTime);
        /// <summary>
        /// OrigemProcesso appears in no other class here; it is an Int32 read with GetInt32.
        /// </summary>
        private TableAdapterField m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, DbType.Int32);


        #region Struct's

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string TipoDt = "TipoDt";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string OrigemProcesso = "OrigemProcesso";
        }

        /// <summary>
        /// This matches FieldsName entry for entry, so every field's name and description are
        /// equal.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string TipoDt = "TipoDt";
            public static readonly string DataIni = "DataIni";
            public static readonly string DataFin = "DataFin";
            public static readonly string OrigemProcesso = "OrigemProcesso";
        }

        #endregion

        public sp0542_GetMovDctf()
            : base("GetMovDCTF", new string[] { "sp0542_GetMovDctf" })
        {
            // C# runs field initializers before the base constructor, so the seven fields already
            // exist when the defaults are written.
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

        public int TipoDt
        {
            get { return m_TipoDt.GetInt32(); }
            set { m_TipoDt.Value = value; }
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

        public int OrigemProcesso
        {
            get { return m_OrigemProcesso.GetInt32(); }
            set { m_OrigemProcesso.Value = value; }
        }

        private void SetDefaultValues()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection conn = Connection.Instance;
            // Construction depends on Connection.Instance and its ConnectionParameter; if GetUser
            // returns null, the InternalK read throws and no object results.
            User user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);

            // This is a plain write to Value, so a later Usuario assignment through the property
            // replaces this default.
            m_Usuario.Value = user.InternalK;

        }
    }
}
