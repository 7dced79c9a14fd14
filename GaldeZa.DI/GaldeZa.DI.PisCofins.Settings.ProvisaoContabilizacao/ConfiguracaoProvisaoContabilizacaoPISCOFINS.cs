/*
 * Holds one PIS/COFINS provision-and-posting configuration header, bound to the
 * ConfiguracaoRateioProporcionalPISCOFINS table, together with two in-memory lists of child lines.
 * TableAdapter events drive the children. After a select, the provision lines are read from the
 * database by this record's Id. After an add or update, the provision lines receive that Id and
 * both lists go to SaveLines. After a remove, the lines are reloaded, marked REMOVE and passed to
 * SaveLines. Callers fill the lists and save the header, and the lines follow the header through
 * its own persistence calls.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class ConfiguracaoProvisaoContabilizacaoPISCOFINS : TableAdapter
    {

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        /// <summary>
        /// Child lines whose ConfiguracaoRateioProporcionalPISCOFINSId points at this Id; the whole
        /// list is replaced by a new one on each provision load.
        /// </summary>
        public List<ConfiguracaoProvisaoPISCOFINS> ConfiguracoesProvisaoPISCOFINS { get; set; }
        public List<ConfiguracaoContabilizacaoPISCOFINS> ConfiguracoesContabilizacaoPISCOFINS { get; set; }

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoRateioProporcionalPISCOFINS";

        }

        /// <summary>
        /// Both lists start empty so the handlers can call ForEach on them before any load, and one
        /// handler serves both add and update.
        /// </summary>
        public ConfiguracaoProvisaoContabilizacaoPISCOFINS() : base(Definition.TableName)
        {
            ConfiguracoesProvisaoPISCOFINS = new List<ConfiguracaoProvisaoPISCOFINS>();
            ConfiguracoesContabilizacaoPISCOFINS = new List<ConfiguracaoContabilizacaoPISCOFINS>();
            OnAfterRemove += ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterRemove;
            OnAfterSelect += ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterSelect;
            OnAfterAdd += ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterSave;
            OnAfterUpdate += ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterSave;
        }

        public ConfiguracaoProvisaoContabilizacaoPISCOFINS(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracaoProvisaoContabilizacaoPISCOFINS) : this()
        {
            CopyBy(configuracaoProvisaoContabilizacaoPISCOFINS);
        }

        private void ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // The list is first replaced with what the database holds for this Id, so in-memory
            // lines never saved are dropped rather than sent to SaveLines marked REMOVE.
            CarregarConfiguracaoProvisaoPISCOFINS();
            ConfiguracoesProvisaoPISCOFINS.SetState(Obberel.DI.eState.REMOVE);

            SaveLines(ConfiguracoesProvisaoPISCOFINS);

            CarregarConfiguracoesContabilizacaoPISCOFINS();
            ConfiguracoesContabilizacaoPISCOFINS.SetState(Obberel.DI.eState.REMOVE);

            SaveLines(ConfiguracoesContabilizacaoPISCOFINS);
        }

        public void CarregarConfiguracaoProvisaoPISCOFINS()
        {
            ConfiguracoesProvisaoPISCOFINS =
                DBTaxOne.GetAll<ConfiguracaoProvisaoPISCOFINS>(
                new KeyValuePair<string, object>(ConfiguracaoProvisaoPISCOFINS.FieldsName.ConfiguracaoRateioProporcionalPISCOFINSId, Id)
                );
            // Each row just read is reset to INITIAL, the state the header's lines start from
            // before any edit.
            ConfiguracoesProvisaoPISCOFINS.ForEach(c => c.StateRecord = Obberel.DI.eState.INITIAL);

        }

        public void CarregarConfiguracoesContabilizacaoPISCOFINS()
        {
            // Unlike the provision load, this reads nothing from the database; it only resets the
            // state of the lines already held in the list.
            ConfiguracoesContabilizacaoPISCOFINS.ForEach(c => c.StateRecord = Obberel.DI.eState.INITIAL);
        }

        private void ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            CarregarConfiguracaoProvisaoPISCOFINS();
            CarregarConfiguracoesContabilizacaoPISCOFINS();
        }

        private void ConfiguracaoProvisaoContabilizacaoPISCOFINS_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // The header's Id is copied onto every provision line before saving, so lines created
            // together with a new header carry its key; the posting lines are saved without this
            // step.
            ConfiguracoesProvisaoPISCOFINS.ForEach(m => m.ConfiguracaoRateioProporcionalPISCOFINSId = this.Id);
            SaveLines(ConfiguracoesProvisaoPISCOFINS);
            SaveLines(ConfiguracoesContabilizacaoPISCOFINS);
        }


        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";

        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }






    }

}
