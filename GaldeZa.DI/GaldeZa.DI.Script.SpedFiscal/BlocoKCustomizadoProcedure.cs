/*
 * Wraps seven custom Bloco K stored procedures that share one set of parameters, and each subclass
 * only hands its database procedure name and script name to TaxOneStoredProcedure. The base
 * constructor fills Computador with the machine name and Usuario with the internal key of the
 * connected company user. Entidade, DataInicio, DataFim and BlocoKPeriodoId are left for the
 * caller to set through the properties before the procedure is used.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using System;
using System.Data;

namespace GaldeZa.DI.Script.SpedFiscal
{
    /// <summary>
    /// Procedures customizadas dos registros do Bloco K (K230 a K270): gravam os registros do período do Bloco K
    /// da entidade a partir das ordens de produção da empresa SAP; os parâmetros são os de sp0151_SFD_BlK_275_Customizado.
    /// </summary>
    public abstract class BlocoKCustomizadoProcedure : TaxOneStoredProcedure
    {
        /// <summary>
        /// Parameter names shared by the field definitions below, so the names given to
        /// TableAdapterField are kept in one place.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
        }

        /// <summary>
        /// Field initializers run before any constructor body, so all six fields exist when the
        /// constructor assigns Computador and Usuario. Computador is the only one built with a
        /// number instead of a DbType, and it has no public property, so only the constructor sets
        /// it.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, "Computador", 200);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, "Usuario", DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, "Entidade", DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, "Data Início", DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, "Data Final", DbType.DateTime);
        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, "BlocoKPeriodoId", DbType.Int32);

        protected BlocoKCustomizadoProcedure(string procedureName, string script)
            : base(procedureName, script)
        {
            // Every subclass reaches this constructor, so OnlyCreate is true for all seven
            // procedures.
            OnlyCreate = true;
            m_Computador.Value = Environment.MachineName;
            // Connection.Instance and the user lookup are read each time a procedure object is
            // built. Constructing one therefore needs an established connection, and a failing
            // lookup makes the constructor throw.
            var conn = Connection.Instance;
            m_Usuario.Value = B1Helper.GetUser(conn.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb).InternalK;
        }

        /// <summary>
        /// Setting Usuario replaces the key the constructor looked up.
        /// </summary>
        public int Usuario { get { return m_Usuario.GetInt32(); } set { m_Usuario.Value = value; } }
        public int Entidade { get { return m_Entidade.GetInt32(); } set { m_Entidade.Value = value; } }
        public DateTime DataInicio { get { return m_DataInicio.GetDateTime(); } set { m_DataInicio.Value = value; } }
        public DateTime DataFim { get { return m_DataFim.GetDateTime(); } set { m_DataFim.Value = value; } }
        public int BlocoKPeriodoId { get { return m_BlocoKPeriodoId.GetInt32(); } set { m_BlocoKPeriodoId.Value = value; } }
    }

    /// <summary>
    /// Each subclass adds nothing but the name pair, so a new Bloco K register procedure follows
    /// the same one-line pattern.
    /// </summary>
    public class sp0144_SFD_BlK_230_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0144_SFD_BlK_230_Customizado() : base("Sp_SFD_BlK_230_Customizado", "sp0144_SFD_BlK_230_Customizado") { }
    }

    public class sp0145_SFD_BlK_235_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0145_SFD_BlK_235_Customizado() : base("Sp_SFD_BlK_235_Customizado", "sp0145_SFD_BlK_235_Customizado") { }
    }

    public class sp0146_SFD_BlK_210_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0146_SFD_BlK_210_Customizado() : base("Sp_SFD_BlK_210_Customizado", "sp0146_SFD_BlK_210_Customizado") { }
    }

    public class sp0147_SFD_BlK_215_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0147_SFD_BlK_215_Customizado() : base("Sp_SFD_BlK_215_Customizado", "sp0147_SFD_BlK_215_Customizado") { }
    }

    public class sp0148_SFD_BlK_250_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0148_SFD_BlK_250_Customizado() : base("Sp_SFD_BlK_250_Customizado", "sp0148_SFD_BlK_250_Customizado") { }
    }

    public class sp0149_SFD_BlK_255_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0149_SFD_BlK_255_Customizado() : base("Sp_SFD_BlK_255_Customizado", "sp0149_SFD_BlK_255_Customizado") { }
    }

    public class sp0150_SFD_BlK_270_Customizado : BlocoKCustomizadoProcedure
    {
        public sp0150_SFD_BlK_270_Customizado() : base("Sp_SFD_BlK_270_Customizado", "sp0150_SFD_BlK_270_Customizado") { }
    }
}
