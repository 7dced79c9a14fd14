/*
 * Carries the parameters for the sp_MovFiscal call. Each public property stores its value in a
 * private TableAdapterField instead of a plain backing variable. FieldsName supplies the name each
 * field is built with, and FieldsDescription supplies its description. That name can differ from
 * the property name: IndicadorOperacao goes out as IndOper. The class fills no defaults and has no
 * Execute override, so the caller must set every value, Computador and Usuario included.
 */
using System;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.Script
{
    public class sp0001_MovFiscal : GaldeZaStoredProcedure
    {
        public sp0001_MovFiscal() : base("sp_MovFiscal", new[] { "sp0001_MovFiscal" })
        {
        }

        #region FieldDefinition

        /// <summary>
        /// Names given to each TableAdapterField at construction. Changing one changes the name the
        /// field carries, not the C# property name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndicadorOperacao = "IndOper";
            public static readonly string DataInicial = "DtIni";
            public static readonly string DataFinal = "DtFin";
            public static readonly string Escrituracao = "Escrituracao";
            public static readonly string CodClassificacaoItem = "CodClassificacaoItem";
        }

        /// <summary>
        /// Passed as the second constructor argument. DataInici pairs with the DataInicial field
        /// despite its shorter member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndicadorOperacao = "IndicadorOperacao";
            public static readonly string DataInici = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Escrituracao = "Escrituracao";
            public static readonly string CodClassificacaoItem = "CodClassificacaoItem";
        }
        #endregion

        #region Properties

        /// <summary>
        /// Built with the integer overload (100) rather than a DbType, and read back as a string.
        /// </summary>
        private readonly TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, System.Data.DbType.Int32);
        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        private readonly TableAdapterField m_Escrituracao = new TableAdapterField(FieldsName.Escrituracao, FieldsDescription.Escrituracao, System.Data.DbType.Int32);
        public int Escrituracao
        {
            get { return m_Escrituracao.GetInt32(); }
            set { m_Escrituracao.Value = value; }
        }

        private readonly TableAdapterField m_CodClassificacaoItem = new TableAdapterField((FieldsName.CodClassificacaoItem), FieldsDescription.CodClassificacaoItem, 20);
        public string CodClassificacaoItem
        {
            get { return m_CodClassificacaoItem.GetString(); }
            set { m_CodClassificacaoItem.Value = value; }
        }

        /// <summary>
        /// Built with the integer overload (2) but read through GetInt32, and it holds 0 or 1 from
        /// the setter below.
        /// </summary>
        private readonly TableAdapterField m_IndicadorOperacao = new TableAdapterField(FieldsName.IndicadorOperacao, FieldsDescription.IndicadorOperacao, 2);
        public eTransactionType IndicadorOperacao
        {
            // Only a stored 0 maps to Compras. A stored 1, or any other number such as 5, reads as
            // Vendas.
            get { return m_IndicadorOperacao.GetInt32() == 0 ? eTransactionType.Compras : eTransactionType.Vendas; }
            // Writes 0 for Compras and 1 for every other enum value, so Compras and Vendas both
            // survive a round trip unchanged.
            set { m_IndicadorOperacao.Value = value == eTransactionType.Compras ? 0 : 1; }
        }

        /// <summary>
        /// Both dates use the DateTime overload. Nothing here checks that DataInicial comes before
        /// DataFinal.
        /// </summary>
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInici, System.Data.DbType.DateTime);
        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }



        #endregion
    }
}
