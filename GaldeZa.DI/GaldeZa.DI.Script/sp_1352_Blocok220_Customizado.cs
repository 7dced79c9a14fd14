/*
 * Wraps sp_1352_Blocok220_Customizado, passing the base the same name as procedure name and as the
 * sole array entry. It carries entity, a date range and BlocoKPeriodoId. The constructor marks it
 * OnlyCreate, and Executar runs it without a result set. No computer or user field is declared,
 * unlike most of the other wrappers in this folder.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Script
{
    public class sp_1352_Blocok220_Customizado : TaxOneStoredProcedure
    {
        /// <summary>
        /// Names the four fields are built with; the labels in FieldsDescription differ only for
        /// the two dates.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
        }

        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
        }

        /// <summary>
        /// All four use DbType constructors and none uses the sized string form, so every property
        /// maps to an Int32 or a DateTime.
        /// </summary>
        readonly TableAdapterField m_Entidade = new TableAdapterField(sp_1352_Blocok220_Customizado.FieldsName.Entidade, sp_1352_Blocok220_Customizado.FieldsDescription.Entidade, System.Data.DbType.Int32);
        readonly TableAdapterField m_DataInicial = new TableAdapterField(sp_1352_Blocok220_Customizado.FieldsName.DataInicial, sp_1352_Blocok220_Customizado.FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        readonly TableAdapterField m_DataFinal = new TableAdapterField(sp_1352_Blocok220_Customizado.FieldsName.DataFinal, sp_1352_Blocok220_Customizado.FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        readonly TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(sp_1352_Blocok220_Customizado.FieldsName.BlocoKPeriodoId, sp_1352_Blocok220_Customizado.FieldsDescription.BlocoKPeriodoId, System.Data.DbType.Int32);

        /// <summary>
        /// Sets OnlyCreate before calling SetDefaulValue, so the flag is already in place while
        /// that method reads the shared connection.
        /// </summary>
        public sp_1352_Blocok220_Customizado()
            : base("sp_1352_Blocok220_Customizado", new string[] { "sp_1352_Blocok220_Customizado" })
        {
            this.OnlyCreate = true;
            this.SetDefaulValue();
        }

        public void SetDefaulValue()
        {
            this.m_Entidade.Value = Environment.MachineName;
            Obberel.DI.Connection conn = Obberel.DI.Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
        }

        public int Entidade
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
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

        /// <summary>
        /// BlocoKPeriodoId has its own field here and must be set by the caller along with the
        /// dates.
        /// </summary>
        public int BlocoKPeriodoId
        {
            get { return this.m_BlocoKPeriodoId.GetInt32(); }
            set { this.m_BlocoKPeriodoId.Value = value; }
        }

        /// <summary>
        /// Passes withResult false and drops the base's bool return, so callers learn nothing about
        /// the outcome from this method.
        /// </summary>
        public void Executar()
        {
            base.Execute(withResult: false);
        }
    }
}
