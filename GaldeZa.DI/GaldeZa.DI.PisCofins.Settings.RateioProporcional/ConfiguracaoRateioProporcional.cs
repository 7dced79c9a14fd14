/*
 * Maps a proportional-apportionment configuration for an entity and owns two child collections,
 * CFOP rows and accounting-account rows, both keyed back to it by its ID. Event handlers keep the
 * children in step with the parent: a select reloads both lists from the database, an add or
 * update stamps the parent's ID into every child and saves them, and a removal reloads the
 * children, marks them all for removal and saves that. The constructor starts both lists empty so
 * the handlers can iterate them before anything is loaded.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.RateioProporcional
{
    public class ConfiguracaoRateioProporcional : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoRateioProporcional";
        }
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoConfiguracao = "TipoConfiguracao";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string TipoConfiguracao = "Tipo Configuração";
        }

        #region Atributos
        /// <summary>
        /// Only ID carries the extra arguments 11, 0, true, true; the other two fields give just
        /// name, label and DbType.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _TipoConfiguracao = new TableAdapterField(FieldsName.TipoConfiguracao, FieldsDescription.TipoConfiguracao, DbType.Int32);
        #endregion

        #region Relacionamentos

        /// <summary>
        /// Set in the constructor and replaced wholesale by the Carregar methods, so a reference a
        /// caller holds may stop being the live list after a select.
        /// </summary>
        public List<ConfiguracaoRateioProporcionalContaContabil> ConfiguracoesRateioProporcionalContaContabil { get; set; }
        public List<ConfiguracaoRateioProporcionalCFOP> ConfiguracoesRateioProporcionalCFOP { get; set; }

        #endregion

        #region Construtores
        public ConfiguracaoRateioProporcional()
            : base(Definition.TableName, true)
        {
            ConfiguracoesRateioProporcionalContaContabil = new List<ConfiguracaoRateioProporcionalContaContabil>();
            ConfiguracoesRateioProporcionalCFOP = new List<ConfiguracaoRateioProporcionalCFOP>();
            this.OnAfterRemove += new TableAdapterEventHandler(ConfiguracaoRateioProporcional_OnAfterRemove);
            this.OnAfterSelect += new TableAdapterEventHandler(ConfiguracaoRateioProporcional_OnAfterSelect);
            this.OnAfterAdd += new TableAdapterEventHandler(ConfiguracaoRateioProporcional_OOnAfterSave);
            this.OnAfterUpdate += new TableAdapterEventHandler(ConfiguracaoRateioProporcional_OOnAfterSave);
        }

        /// <summary>
        /// Queries CFOP rows whose ConfiguracaoRateioProporcional column equals this ID and
        /// replaces the in-memory list, dropping unsaved entries.
        /// </summary>
        public void CarregarConfiguracaoCFOP()
        {
            ConfiguracoesRateioProporcionalCFOP = DBTaxOne.GetAll<ConfiguracaoRateioProporcionalCFOP>(
                new KeyValuePair<string, object>(ConfiguracaoRateioProporcionalCFOP.FieldsName.ConfiguracaoRateioProporcionalId, this.ID));
        }

        /// <summary>
        /// Same as the CFOP load, for account rows on the same parent column.
        /// </summary>
        public void CarregarConfiguracaoContaContabil()
        {
            ConfiguracoesRateioProporcionalContaContabil = DBTaxOne.GetAll<ConfiguracaoRateioProporcionalContaContabil>(
                new KeyValuePair<string, object>(ConfiguracaoRateioProporcionalContaContabil.FieldsName.ConfiguracaoRateioProporcionalId, this.ID));
        }

        /// <summary>
        /// Reloads from the database first, so the rows removed are those stored for this ID rather
        /// than whatever the in-memory list held; each list is then marked Remove and written
        /// through SaveLines, CFOP rows before account rows.
        /// </summary>
        private void ConfiguracaoRateioProporcional_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CarregarConfiguracaoCFOP();
            ConfiguracoesRateioProporcionalCFOP.SetState(eState.Remove);
            this.SaveLines(ConfiguracoesRateioProporcionalCFOP);

            this.CarregarConfiguracaoContaContabil();
            ConfiguracoesRateioProporcionalContaContabil.SetState(eState.Remove);
            this.SaveLines(ConfiguracoesRateioProporcionalContaContabil);
        }

        /// <summary>
        /// Runs after each select, so loading a configuration makes two further queries and
        /// overwrites any child edits made before it.
        /// </summary>
        private void ConfiguracaoRateioProporcional_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            CarregarConfiguracaoCFOP();
            CarregarConfiguracaoContaContabil();
        }
        /// <summary>
        /// Writes account rows before CFOP rows, the reverse of the removal order. Stamping the ID
        /// here gives children built before the parent had a key, as in the service's replication,
        /// the right parent key.
        /// </summary>
        private void ConfiguracaoRateioProporcional_OOnAfterSave(object sender, TableAdapterEventArgs e)
        {
            ConfiguracoesRateioProporcionalContaContabil.ForEach(m => m.ConfiguracaoRateioProporcionalId = this.ID);
            this.SaveLines(ConfiguracoesRateioProporcionalContaContabil);

            ConfiguracoesRateioProporcionalCFOP.ForEach(m => m.ConfiguracaoRateioProporcionalId = this.ID);
            this.SaveLines(ConfiguracoesRateioProporcionalCFOP);
        }

        /// <summary>
        /// Chains to the default constructor first so the lists and handlers exist, then copies
        /// values with CopyBy.
        /// </summary>
        public ConfiguracaoRateioProporcional(ConfiguracaoRateioProporcional configuracaoRateioProporcional)
            : this()
        {
            this.CopyBy(configuracaoRateioProporcional);
        }
        #endregion

        #region Propriedades
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        public int TipoConfiguracao { get { return _TipoConfiguracao.GetInt32(); } set { _TipoConfiguracao.Value = value; } }
        #endregion
    }
}
