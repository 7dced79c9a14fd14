/*
 * Represents the header record of an LCDPR period and keeps seven child record lists (0010, 0030,
 * 0040, 0050, Q100, Q200 and 9999) in step with it through the base adapter's events. Selecting
 * the header reloads every list from the database, filtered by the header's ID. Adding or updating
 * the header stamps that ID onto every child and saves each list. Removing the header marks every
 * child held in memory for deletion and saves the lists again. The lists are the state these
 * handlers share, so whatever they hold when an event fires is what gets written or deleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprRegistro0000 : TableAdapter
    {
        /// <summary>
        /// OnAfterAdd and OnAfterUpdate both go to the same save handler, so new and existing
        /// headers push their children the same way.
        /// </summary>
        public LcdprRegistro0000() : base(Definition.TableName, false)
        {
            base.OnBeforeAdd += Lcdpr_OnBeforeAdd;
            base.OnBeforeUpdate += Lcdpr_OnBeforeUpdate;
            base.OnBeforeRemove += Lcdpr_OnBeforeRemove;
            base.OnAfterUpdate += Lcdpr_OnAfterSave;
            base.OnAfterAdd += Lcdpr_OnAfterSave;
            base.OnAfterRemove += Lcdpr_OnAfterRemove;
            base.OnAfterSelect += Lcdpr_OnAfterSelect;
            // Lists start empty, not null, so the save and remove handlers can iterate them before
            // any select has run. On a header that was never selected, removal therefore deletes
            // no children.
            lcdprRegistro0010 = new List<LcdprRegistro0010>();
            lcdprRegistro0030 = new List<LcdprRegistro0030>();
            lcdprRegistro0040 = new List<LcdprRegistro0040>();
            lcdprRegistro0050 = new List<LcdprRegistro0050>();
            lcdprRegistroQ100 = new List<LcdprRegistroQ100>();
            lcdprRegistroQ200 = new List<LcdprRegistroQ200>();
            lcdprRegistro9999 = new List<LcdprRegistro9999>();
        }

        /// <summary>
        /// Deletes only the children currently held in memory. Each list is flagged with
        /// eState.Delete and then passed to SaveLines, so rows that were never loaded into a list
        /// stay in the database.
        /// </summary>
        private void Lcdpr_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            lcdprRegistro0010.SetState(eState.Delete);
            SaveLines(lcdprRegistro0010);
            lcdprRegistro0030.SetState(eState.Delete);
            SaveLines(lcdprRegistro0030);
            lcdprRegistro0040.SetState(eState.Delete);
            SaveLines(lcdprRegistro0040);
            lcdprRegistro0050.SetState(eState.Delete);
            SaveLines(lcdprRegistro0050);
            lcdprRegistroQ100.SetState(eState.Delete);
            SaveLines(lcdprRegistroQ100);
            lcdprRegistroQ200.SetState(eState.Delete);
            SaveLines(lcdprRegistroQ200);
            lcdprRegistro9999.SetState(eState.Delete);
            SaveLines(lcdprRegistro9999);
        }


        /// <summary>
        /// Runs after the header row is written, so this.ID is the value it holds after the add or
        /// update. Every child gets that ID as its LcprPeriodoId before any list is saved, which
        /// keeps the children tied to this header.
        /// </summary>
        private void Lcdpr_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            lcdprRegistro0010.ForEach(c => c.LcprPeriodoId = this.ID);
            lcdprRegistro0030.ForEach(c => c.LcprPeriodoId = this.ID);
            lcdprRegistro0040.ForEach(c => c.LcprPeriodoId = this.ID);
            lcdprRegistro0050.ForEach(c =>
            {
                c.LcprPeriodoId = this.ID;
                // Entries in 0050 and Q100 also get DBName from a new DBTaxOne instance, created
                // once for each entry. The other five lists do not set DBName.
                c.DBName = new DBTaxOne().DataBaseName;
            });
            lcdprRegistroQ100.ForEach(c =>
            {
                c.LcprPeriodoId = this.ID;
                c.DBName = new DBTaxOne().DataBaseName;
            });
            lcdprRegistroQ200.ForEach(c => c.LcprPeriodoId = this.ID);

            lcdprRegistro9999.ForEach(c => c.LcprPeriodoId = this.ID);
            // Lists are saved in a fixed order, 0010 first and 9999 last, and each SaveLines call
            // receives the whole list.
            SaveLines(lcdprRegistro0010);
            SaveLines(lcdprRegistro0030);
            SaveLines(lcdprRegistro0040);
            SaveLines(lcdprRegistro0050);
            SaveLines(lcdprRegistroQ100);
            SaveLines(lcdprRegistroQ200);
            SaveLines(lcdprRegistro9999);
        }
        /// <summary>
        /// Replaces every child list with what is stored for the current ID, which discards any
        /// unsaved in-memory edits to those lists.
        /// </summary>
        void Lcdpr_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            LoadLcdprRegistro0010();
            LoadLcdprRegistro0030();
            LoadLcdprRegistro0040();
            LoadLcdprRegistro0050();
            LoadLcdprRegistroQ100();
            LoadLcdprRegistroQ200();
            LoadLcdprRegistro9999();
        }
        /// <summary>
        /// The three before-handlers are subscribed but empty, so they neither validate nor cancel
        /// anything.
        /// </summary>
        void Lcdpr_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        { }

        void Lcdpr_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        { }

        void Lcdpr_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        { }

        /// <summary>
        /// Queries with one column/value pair: the child's LcprPeriodoId column equal to this
        /// header's ID. With ID 7, only children whose LcprPeriodoId is 7 come back.
        /// </summary>
        public void LoadLcdprRegistro0010()
        {
            lcdprRegistro0010 = DBTaxOne.GetAll<LcdprRegistro0010>(new KeyValuePair<string, object>(LcdprRegistro0010.FieldsName.LcprPeriodoId, ID));
        }
        public void LoadLcdprRegistro0030()
        {
            lcdprRegistro0030 = DBTaxOne.GetAll<LcdprRegistro0030>(new KeyValuePair<string, object>(LcdprRegistro0030.FieldsName.LcprPeriodoId, ID));
        }
        public void LoadLcdprRegistro0040()
        {
            lcdprRegistro0040 = DBTaxOne.GetAll<LcdprRegistro0040>(new KeyValuePair<string, object>(LcdprRegistro0040.FieldsName.LcprPeriodoId, ID));
        }
        public void LoadLcdprRegistro0050()
        {
            lcdprRegistro0050 = DBTaxOne.GetAll<LcdprRegistro0050>(new KeyValuePair<string, object>(LcdprRegistro0050.FieldsName.LcprPeriodoId, ID));
        }

        public void LoadLcdprRegistroQ100()
        {
            lcdprRegistroQ100 = DBTaxOne.GetAll<LcdprRegistroQ100>(new KeyValuePair<string, object>(LcdprRegistroQ100.FieldsName.LcprPeriodoId, ID));
            // Q100 is the only list sorted after loading. OrderBy on DataRecursos builds a new
            // ascending list, and entries with equal dates keep the order in which GetAll returned
            // them.
            lcdprRegistroQ100 = lcdprRegistroQ100.OrderBy(c => c.DataRecursos).ToList();
        }

        public void LoadLcdprRegistroQ200()
        {
            lcdprRegistroQ200 = DBTaxOne.GetAll<LcdprRegistroQ200>(new KeyValuePair<string, object>(LcdprRegistroQ200.FieldsName.LcprPeriodoId, ID));
        }

        public void LoadLcdprRegistro9999()
        {
            lcdprRegistro9999 = DBTaxOne.GetAll<LcdprRegistro9999>(new KeyValuePair<string, object>(LcdprRegistro9999.FieldsName.LcprPeriodoId, ID));
        }
        /// <summary>
        /// The header's ID links the children to it: every load filters on this value and every
        /// save copies it into the children's LcprPeriodoId.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 100);
        TableAdapterField m_CodigoVersao = new TableAdapterField(FieldsName.CodigoVersao, FieldsDescription.CodigoVersao, 4);
        TableAdapterField m_CpfDeclarante = new TableAdapterField(FieldsName.CpfDeclarante, FieldsDescription.CpfDeclarante, 20);
        TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 100);
        TableAdapterField m_IndSitIniPer = new TableAdapterField(FieldsName.IndSitIniPer, FieldsDescription.IndSitIniPer, DbType.Int32);
        TableAdapterField m_SitEspecial = new TableAdapterField(FieldsName.SitEspecial, FieldsDescription.SitEspecial, DbType.Int32);
        TableAdapterField m_DataSituacaoEspecial = new TableAdapterField(FieldsName.DataSituacaoEspecial, FieldsDescription.DataSituacaoEspecial, DbType.DateTime);
        TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string RazaoSocial { get { return m_RazaoSocial.GetString(); } set { m_RazaoSocial.Value = value; } }
        public string CodigoVersao { get { return m_CodigoVersao.GetString(); } set { m_CodigoVersao.Value = value; } }
        public string CpfDeclarante { get { return m_CpfDeclarante.GetString(); } set { m_CpfDeclarante.Value = value; } }
        public string Nome { get { return m_Nome.GetString(); } set { m_Nome.Value = value; } }
        public int IndSitIniPer { get { return m_IndSitIniPer.GetInt32(); } set { m_IndSitIniPer.Value = value; } }
        public int SitEspecial { get { return m_SitEspecial.GetInt32(); } set { m_SitEspecial.Value = value; } }
        public DateTime DataSituacaoEspecial { get { return m_DataSituacaoEspecial.GetDateTime(); } set { m_DataSituacaoEspecial.Value = value; } }
        public DateTime DataInicio { get { return m_DataInicio.GetDateTime(); } set { m_DataInicio.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }

        /// <summary>
        /// These lists are public and settable. Assigning a new list replaces what the after-save
        /// and after-remove handlers will write, and any Load method overwrites it again.
        /// </summary>
        public List<LcdprRegistro0010> lcdprRegistro0010 { get; set; }
        public List<LcdprRegistro0030> lcdprRegistro0030 { get; set; }
        public List<LcdprRegistro0040> lcdprRegistro0040 { get; set; }
        public List<LcdprRegistro0050> lcdprRegistro0050 { get; set; }
        public List<LcdprRegistroQ100> lcdprRegistroQ100 { get; set; }
        public List<LcdprRegistroQ200> lcdprRegistroQ200 { get; set; }
        public List<LcdprRegistro9999> lcdprRegistro9999 { get; set; }
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistro0000";
        }

        /// <summary>
        /// Column names for the header's own fields. The child classes expose their own
        /// FieldsName.LcprPeriodoId, which the load methods use as the filter column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string CodigoVersao = "CodigoVersao";
            public static readonly string CpfDeclarante = "CpfDeclarante";
            public static readonly string Nome = "Nome";
            public static readonly string IndSitIniPer = "IndSitIniPer";
            public static readonly string SitEspecial = "SitEspecial";
            public static readonly string DataSituacaoEspecial = "DataSituacaoEspecial";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string CodigoVersao = "Código da versão do leiaute";
            public static readonly string CpfDeclarante = "Cpf do declarante";
            public static readonly string Nome = "Nome";
            public static readonly string IndSitIniPer = "Início do Período";
            public static readonly string SitEspecial = "Situação Especial e Outros Evento";
            public static readonly string DataSituacaoEspecial = "Data da Situação Especial";
            public static readonly string DataInicio = "Data do Início";
            public static readonly string DataFinal = "Data Final";
        }
    }
}
