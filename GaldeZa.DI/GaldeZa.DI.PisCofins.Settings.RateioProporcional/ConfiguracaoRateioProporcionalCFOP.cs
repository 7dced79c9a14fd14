/*
 * Maps one CFOP row belonging to a proportional-apportionment configuration: an ID, the parent's
 * ID, and the CFOP code with its description. The parent's handlers load, key and save these rows;
 * this class only declares the columns and typed properties. Building one through the default
 * constructor also passes the new instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.PisCofins.Settings.RateioProporcional
{
    public class ConfiguracaoRateioProporcionalCFOP : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoRateioProporcionalCFOP";
        }
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            /// <summary>
            /// The column name is ConfiguracaoRateioProporcional, without the Id suffix; the
            /// parent's filter queries use this string, so it must match the stored column.
            /// </summary>
            public static readonly string ConfiguracaoRateioProporcionalId = "ConfiguracaoRateioProporcional";
            public static readonly string CFOP = "CFOP";
            public static readonly string CFOPDescricao = "CFOPDescricao";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string ConfiguracaoRateioProporcionalId = "Nº Configuracao Rateio Proporcional";
            public static readonly string CFOP = "CFOP";
            public static readonly string CFOPDescricao = "CFOP Descrição";
        }

        #region Atributos
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _ConfiguracaoRateioProporcionalId = new TableAdapterField(FieldsName.ConfiguracaoRateioProporcionalId, FieldsDescription.ConfiguracaoRateioProporcionalId, DbType.Int32);
        /// <summary>
        /// CFOP and its description use the integer overload (50 and 200) and are read as strings.
        /// </summary>
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 50);
        private TableAdapterField _CFOPDescricao = new TableAdapterField(FieldsName.CFOPDescricao, FieldsDescription.CFOPDescricao, 200);
        #endregion

        #region Construtores
        /// <summary>
        /// Passes false to the base, where the parent configuration passes true.
        /// </summary>
        public ConfiguracaoRateioProporcionalCFOP()
            : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }
        /// <summary>
        /// Does not chain to the default constructor, so neither the table name nor the log-table
        /// call is applied here; the instance's state comes only from CopyBy.
        /// </summary>
        public ConfiguracaoRateioProporcionalCFOP(ConfiguracaoRateioProporcionalCFOP configuracaoRateioProporcionalCFOP)
        {
            this.CopyBy(configuracaoRateioProporcionalCFOP);
        }
        #endregion

        #region Propriedades
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int ConfiguracaoRateioProporcionalId { get { return _ConfiguracaoRateioProporcionalId.GetInt32(); } set { _ConfiguracaoRateioProporcionalId.Value = value; } }
        public string CFOP { get { return _CFOP.GetString(); } set { _CFOP.Value = value; } }
        public string CFOPDescricao { get { return _CFOPDescricao.GetString(); } set { _CFOPDescricao.Value = value; } }
        #endregion
    }
}
