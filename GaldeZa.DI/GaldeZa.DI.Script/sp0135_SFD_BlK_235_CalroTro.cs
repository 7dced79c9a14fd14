/*
 * Wraps Sp_SFD_BlK_235_CalroTro with the same five fields as the 230 wrapper: computer, user,
 * entity, start date and end date. The constructor fills Computador and Usuario once through
 * SetDefaulValue. Because Execute is not overridden, values assigned afterwards reach the base
 * unchanged. Computador is exposed by no property and keeps the machine name.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Script
{
    public class sp0135_SFD_BlK_235_CalroTro : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
        }

        /// <summary>
        /// The date labels, Data Início and Data Final, differ from the field names DataInicio and
        /// DataFim.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "Data Início";
            public static readonly string DataFim = "Data Final";
        }

        /// <summary>
        /// Computador takes the sized string form (200); the rest are Int32 or DateTime.
        /// </summary>
        TableAdapterField m_Computador = new TableAdapterField(sp0135_SFD_BlK_235_CalroTro.FieldsName.Computador, sp0135_SFD_BlK_235_CalroTro.FieldsDescription.Computador, 200);
        TableAdapterField m_Usuario = new TableAdapterField(sp0135_SFD_BlK_235_CalroTro.FieldsName.Usuario, sp0135_SFD_BlK_235_CalroTro.FieldsDescription.Usuario, System.Data.DbType.Int32);
        TableAdapterField m_Entidade = new TableAdapterField(sp0135_SFD_BlK_235_CalroTro.FieldsName.Entidade, sp0135_SFD_BlK_235_CalroTro.FieldsDescription.Entidade, System.Data.DbType.Int32);
        TableAdapterField m_DataInicio = new TableAdapterField(sp0135_SFD_BlK_235_CalroTro.FieldsName.DataInicio, sp0135_SFD_BlK_235_CalroTro.FieldsDescription.DataInicio, System.Data.DbType.DateTime);
        TableAdapterField m_DataFim = new TableAdapterField(sp0135_SFD_BlK_235_CalroTro.FieldsName.DataFim, sp0135_SFD_BlK_235_CalroTro.FieldsDescription.DataFim, System.Data.DbType.DateTime);

        public sp0135_SFD_BlK_235_CalroTro() :
            base("Sp_SFD_BlK_235_CalroTro", new string[] { "sp0135_SFD_BlK_235_CalroTro" })
        {
            this.SetDefaulValue();
        }

        /// <summary>
        /// Depends on the shared connection already carrying UserName and CompanyDb, because
        /// construction calls it; a later call resets Usuario to the connected user's InternalK.
        /// </summary>
        public void SetDefaulValue()
        {
            this.m_Computador.Value = Environment.MachineName;
            Obberel.DI.Connection conn = Obberel.DI.Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            this.m_Usuario.Value = user.InternalK;
        }

        /// <summary>
        /// Assign after construction to override the filled-in user id; no later step resets it
        /// unless SetDefaulValue is called again.
        /// </summary>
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

        /// <summary>
        /// The date pair starts unset and must be filled by the caller.
        /// </summary>
        public DateTime DataInicio
        {
            get { return this.m_DataInicio.GetDateTime(); }
            set { this.m_DataInicio.Value = value; }
        }

        public DateTime DataFim
        {
            get { return this.m_DataFim.GetDateTime(); }
            set { this.m_DataFim.Value = value; }
        }
    }
}
