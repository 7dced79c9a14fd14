/*
 * Wraps the Sp_GetProducao stored procedure as a set of typed parameters. The constructor fills in
 * the machine name and the current SAP user's internal key. Callers then set the entity, date
 * range and stock-only flag before running the procedure through the base class. Each property
 * reads and writes the Value of one private TableAdapterField, whose name comes from FieldsName
 * and whose description comes from FieldsDescription.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.Producao;
using GaldeZa.Infra;

namespace GaldeZa.DI.Producao.BlocoK
{
    public class GetProducao : GaldeZaStoredProcedure
    {
        /// <summary>
        /// Computador has no public property, so the only value it gets here is the machine name
        /// set in SetDefaulValue. It is built with a size of 200 rather than a DbType.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(GetProducao.FieldsName.Computador, GetProducao.FieldsDescription.Computador, 200);
        private TableAdapterField m_Usuario = new TableAdapterField(GetProducao.FieldsName.Usuario, GetProducao.FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(GetProducao.FieldsName.Entidade, GetProducao.FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(GetProducao.FieldsName.DataInicial, GetProducao.FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(GetProducao.FieldsName.DataFinal, GetProducao.FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_SomenteEstoque = new TableAdapterField(GetProducao.FieldsName.SomenteEstoque, GetProducao.FieldsDescription.SomenteEstoque, DbType.Boolean);

        /// <summary>
        /// Defaults are applied inside the constructor, so a caller that assigns Usuario afterwards
        /// replaces the looked-up user rather than being overwritten by it.
        /// </summary>
        public GetProducao() : base("Sp_GetProducao", new[] { "GetProducao" }) => this.SetDefaulValue();

        /// <summary>
        /// Sets the defaul value.
        /// </summary>
        public void SetDefaulValue()
        {
            // Every instance built on the same machine sends the same Computador value.
            m_Computador.Value = System.Environment.MachineName;

            Connection conn = Connection.Instance;

            // The user is looked up by the connection's user name within the connection's company
            // database, and the InternalK of the result becomes the Usuario parameter.
            var user = B1Helper.GetUser(
                        Connection.Instance.ConnectionParameter.UserName, conn.ConnectionParameter.CompanyDb);
            m_Usuario.Value = user.InternalK;
        }


        /// <summary>
        /// Gets or sets the usuario.
        /// </summary>
        /// <value>The usuario.</value>
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        /// <summary>
        /// Gets or sets the entidade.
        /// </summary>
        /// <value>The entidade.</value>
        public Int32 Entidade
        {
            // Entidade, DataInicial, DataFinal and SomenteEstoque get no default, so they hold
            // whatever TableAdapterField starts with until a setter assigns them.
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        /// <summary>
        /// Gets or sets the data inicial.
        /// </summary>
        /// <value>The data inicial.</value>
        public DateTime DataInicial
        {
            // DataInicial and DataFinal are separate DateTime parameters; nothing here checks that
            // the start comes before the end.
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        /// <summary>
        /// Gets or sets the data final.
        /// </summary>
        /// <value>The data final.</value>
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public Boolean SomenteEstoque
        {
            get { return m_SomenteEstoque.GetBoolean(); }
            set { m_SomenteEstoque.Value = value; }
        }

        /// <summary>
        /// FieldsName supplies the parameter names passed to each TableAdapterField, so changing a
        /// string here renames the parameter sent to the procedure.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string SomenteEstoque = "SomenteEstoque";
        }

        /// <summary>
        /// FieldsDescription holds the same strings as FieldsName and is passed as each field's
        /// description.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string SomenteEstoque = "SomenteEstoque";
        }
    }
}
