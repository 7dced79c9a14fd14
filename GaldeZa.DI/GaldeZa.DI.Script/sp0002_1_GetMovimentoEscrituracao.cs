/*
 * Wraps sp_GetMovimentoEscrituracao with seven typed fields that callers fill through properties.
 * SetDefaulValue fills Computador from the machine name and Usuario from the connected user. It
 * runs in the constructor and again in the Execute override. Entity, operation, the date range and
 * Escrituracao must be set by the caller before executing. ExecuteSemValoresPadrao goes straight
 * to the base without refilling, so it is the path for running with caller-supplied Computador and
 * Usuario.
 */
namespace GaldeZa.DI.Script
{
    using System;
    using System.Data;
    using Obberel.DI;
    using Obberel.DI.B1.Helpers;

    public class sp0002_1_GetMovimentoEscrituracao : TaxOneStoredProcedure
    {
        /// <summary>
        /// Names each TableAdapterField is built with; FieldsDescription supplies matching labels,
        /// identical here.
        /// </summary>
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
        /// Built with the sized constructor (200), the overload used for the fields this class
        /// reads back as strings; Op below uses size 1.
        /// </summary>
        TableAdapterField m_Computador = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.Computador, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.Computador, 200);
        TableAdapterField m_Usuario = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.Usuario, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.Usuario, System.Data.DbType.Int32);
        TableAdapterField m_Entidade = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.Entidade, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.Entidade, System.Data.DbType.Int32);
        TableAdapterField m_Op = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.Op, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.Op, 1);
        TableAdapterField m_DataIni = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.DataIni, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.DataIni, System.Data.DbType.DateTime);
        TableAdapterField m_DataFin = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.DataFin, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.DataFin, System.Data.DbType.DateTime);
        TableAdapterField m_Escrituracao = new TableAdapterField(sp0002_1_GetMovimentoEscrituracao.FieldsName.Escrituracao, sp0002_1_GetMovimentoEscrituracao.FieldsDescription.Escrituracao, System.Data.DbType.Int32);

        public sp0002_1_GetMovimentoEscrituracao()
            : base("sp_GetMovimentoEscrituracao", new string[] { "sp0002_1_GetMovimentoEscrituracao" })
        {
            // Fills the defaults at once so the Computador and Usuario getters return values
            // before any Execute.
            this.SetDefaulValue();
        }

        /// <summary>
        /// Reads the shared Connection.Instance and looks the user up by its UserName and
        /// CompanyDb, so construction depends on that connection's parameters already being set.
        /// The user's InternalK becomes Usuario, overwriting whatever a caller stored there.
        /// </summary>
        public void SetDefaulValue()
        {
            this.m_Computador.Value = Environment.MachineName;
            Obberel.DI.Connection conn = Obberel.DI.Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            this.m_Usuario.Value = user.InternalK;
        }

        public string Computador
        {
            get { return this.m_Computador.GetString(); }
            set { this.m_Computador.Value = value; }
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

        public string Op
        {
            get { return this.m_Op.GetString(); }
            set { this.m_Op.Value = value; }
        }

        public DateTime DataIni
        {
            get { return this.m_DataIni.GetDateTime(); }
            set { this.m_DataIni.Value = value; }
        }

        public DateTime DataFin
        {
            get { return this.m_DataFin.GetDateTime(); }
            set { this.m_DataFin.Value = value; }
        }

        public int Escrituracao
        {
            get { return this.m_Escrituracao.GetInt32(); }
            set { this.m_Escrituracao.Value = value; }
        }

        /// <summary>
        /// Calls the base Execute directly, skipping SetDefaulValue, so Computador and Usuario keep
        /// the caller's values; for example Usuario = 7 stays 7.
        /// </summary>
        public bool ExecuteSemValoresPadrao(bool comResultado = true)
        {
            return base.Execute(comResultado);
        }

        /// <summary>
        /// Refills the defaults first, so a caller's Usuario = 7 is replaced by the connected
        /// user's InternalK before the base runs; use ExecuteSemValoresPadrao to keep it.
        /// </summary>
        public override bool Execute(bool withResult = true)
        {
            this.SetDefaulValue();
            return base.Execute(withResult);
        }
    }
}
