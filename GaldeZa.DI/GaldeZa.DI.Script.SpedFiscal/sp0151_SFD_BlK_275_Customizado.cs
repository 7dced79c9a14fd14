/*
 * Wraps a database procedure call whose parameters are a computer name, a user key, an entity, a
 * start and end date and a BlocoKPeriodoId. The constructor fills the computer and user parameters
 * from the machine and the current connection. The caller then sets the entity, dates and period
 * id through the public properties.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using System;
using System.Data;

namespace GaldeZa.DI.Script.SpedFiscal
{
    #region SPED FISCAL

    public class sp0151_SFD_BlK_275_Customizado : TaxOneStoredProcedure
    {
        #region "FieldsName - Sp_SFD_BlK_275_Customizado"

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";

        }
        #endregion

        #region "FieldsDescription - Sp_SFD_BlK_275_Customizado"

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "Data Início";
            public static readonly string DataFim = "Data Final";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
        }
        #endregion

        /// <summary>
        /// Computador is the only field built with an int argument instead of a DbType, and it has
        /// no public property, so its value comes only from SetDefaulValue.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);

        /// <summary>
        /// OnlyCreate is set before the defaults are filled. Building an instance already needs
        /// Connection.Instance to hold a user name and company database, because SetDefaulValue
        /// reads them right away.
        /// </summary>
        public sp0151_SFD_BlK_275_Customizado()
            : base("Sp_SFD_BlK_275_Customizado", "sp0151_SFD_BlK_275_Customizado")
        {
            OnlyCreate = true;
            SetDefaulValue();
        }
        /// <summary>
        /// Looks up the logged-in user by connection user name and company database and stores that
        /// user's InternalK as Usuario. The public Usuario setter can still replace it afterwards,
        /// and calling this again restores both defaults.
        /// </summary>
        public void SetDefaulValue()
        {
            m_Computador.Value = System.Environment.MachineName;

            Connection conn = Obberel.DI.Connection.Instance;
            var user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;

        }

        public int Usuario { get { return m_Usuario.GetInt32(); } set { m_Usuario.Value = value; } }
        public int Entidade { get { return m_Entidade.GetInt32(); } set { m_Entidade.Value = value; } }
        public DateTime DataInicio { get { return m_DataInicio.GetDateTime(); } set { m_DataInicio.Value = value; } }
        public DateTime DataFim { get { return m_DataFim.GetDateTime(); } set { m_DataFim.Value = value; } }
        public int BlocoKPeriodoId { get { return m_BlocoKPeriodoId.GetInt32(); } set { m_BlocoKPeriodoId.Value = value; } }

    }

    #endregion

}
