/*
 * Maps one accounting-account row of a proportional-apportionment configuration: its ID, the
 * parent's ID, the account code and name, and an integer apportionment type. The parent
 * configuration fills, stamps and saves these rows through its event handlers, and the service
 * copies ContaContabil, NomeContaContabil and TipoRateio when it replicates a configuration. The
 * default constructor passes the new instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.PisCofins.Settings.RateioProporcional
{
    public class ConfiguracaoRateioProporcionalContaContabil : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoRateioProporcionalContaContabil";
        }
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            /// <summary>
            /// Column name lacks the Id suffix the property has; the parent's load queries filter
            /// on this exact string.
            /// </summary>
            public static readonly string ConfiguracaoRateioProporcionalId = "ConfiguracaoRateioProporcional";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string NomeContaContabil = "NomeContaContabil";
            public static readonly string TipoRateio = "TipoRateio";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string ConfiguracaoRateioProporcionalId = "Nº Configuracao Rateio Proporcional";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string NomeContaContabil = "Nome Conta Contábil";
            public static readonly string TipoRateio = "Tipo Rateio";
        }

        #region Atributos
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _ConfiguracaoRateioProporcionalId = new TableAdapterField(FieldsName.ConfiguracaoRateioProporcionalId, FieldsDescription.ConfiguracaoRateioProporcionalId, DbType.Int32);
        /// <summary>
        /// Account code and name use the integer overload (50 and 200) and are read back as
        /// strings.
        /// </summary>
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 50);
        private TableAdapterField _NomeContaContabil = new TableAdapterField(FieldsName.NomeContaContabil, FieldsDescription.NomeContaContabil, 200);
        /// <summary>
        /// TipoRateio is a plain Int32 column; this class maps it to no named values.
        /// </summary>
        private TableAdapterField _TipoRateio = new TableAdapterField(FieldsName.TipoRateio, FieldsDescription.TipoRateio, DbType.Int32);
        #endregion

        #region Construtores
        /// <summary>
        /// Passes false to the base, where the parent configuration passes true.
        /// </summary>
        public ConfiguracaoRateioProporcionalContaContabil()
            : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }
        /// <summary>
        /// Skips the default constructor, so no table name is handed to the base from here and no
        /// log-table call is made; only CopyBy supplies state.
        /// </summary>
        public ConfiguracaoRateioProporcionalContaContabil(ConfiguracaoRateioProporcionalContaContabil configuracaoRateioProporcionalContaContabil)
        {
            this.CopyBy(configuracaoRateioProporcionalContaContabil);
        }
        #endregion

        #region Propriedades
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int ConfiguracaoRateioProporcionalId { get { return _ConfiguracaoRateioProporcionalId.GetInt32(); } set { _ConfiguracaoRateioProporcionalId.Value = value; } }
        public string ContaContabil { get { return _ContaContabil.GetString(); } set { _ContaContabil.Value = value; } }
        public string NomeContaContabil { get { return _NomeContaContabil.GetString(); } set { _NomeContaContabil.Value = value; } }
        /// <summary>
        /// Read with GetInt32, so callers comparing apportionment types work with raw integers.
        /// </summary>
        public int TipoRateio { get { return _TipoRateio.GetInt32(); } set { _TipoRateio.Value = value; } }
        #endregion
    }
}
