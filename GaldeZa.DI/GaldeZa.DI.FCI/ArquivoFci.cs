/*
 * Maps one row of the ArquivoFci table onto typed properties and keeps its child ArquivoFciItem
 * rows in step with it. Each column lives in a TableAdapterField, and the public properties only
 * read and write those field objects. The constructor wires the row's lifecycle events: after a
 * select, the children whose ArquivoFciId equals Id are loaded into Items; after an add or update,
 * every child is stamped with the parent Id and saved through SaveLines; after a remove, every
 * child is marked for deletion and saved the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.FCI
{
    public class ArquivoFci : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);

        /// <summary>
        /// Built through the overload without a DbType, as IndicadorValidacao is; both back string
        /// properties read with GetString.
        /// </summary>
        private readonly TableAdapterField m_HashCode = new TableAdapterField(FieldsName.HashCode, FieldsDescription.HashCode, 47);

        private readonly TableAdapterField m_DataRecepcao = new TableAdapterField(FieldsName.DataRecepcao, FieldsDescription.DataRecepcao, DbType.DateTime);

        private readonly TableAdapterField m_DataValidacao = new TableAdapterField(FieldsName.DataValidacao, FieldsDescription.DataValidacao, DbType.DateTime);
        
        private readonly TableAdapterField m_IndicadorValidacao = new TableAdapterField(FieldsName.IndicadorValidacao, FieldsDescription.IndicadorValidacao, 20);

        public struct Definition
        {
            public static readonly string TableName = "ArquivoFci";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataCriacao = "DataCriacao";
            public static readonly string HashCode = "HashCode"; 
            public static readonly string DataRecepcao = "DataRecepcao";
            public static readonly string DataValidacao = "DataValidacao";
            public static readonly string IndicadorValidacao = "IndicadorValidacao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataCriacao = "Data de Criação";
            public static readonly string HashCode = "Código Hash";
            public static readonly string DataRecepcao = "Data de Recepção";
            public static readonly string DataValidacao = "Data de Validação";
            public static readonly string IndicadorValidacao = "Indicador Validação";
        }

        public ArquivoFci() : base(ArquivoFci.Definition.TableName, false)
        {
            // Items starts as an empty list, so the save and remove handlers, which call ForEach
            // and SetState on it, have a list to work on even when no select has run.
            Items = new List<ArquivoFciItem>();

            this.OnAfterRemove += ArquivoFci_OnAfterRemove;

            this.OnAfterSelect += ArquivoFci_OnAfterSelect;
            // Add and update share one handler. It runs after the row is written and reads this.Id
            // at that moment to fill each child's foreign key.
            this.OnAfterAdd += ArquivoFci_OnAfterSave;
            this.OnAfterUpdate += ArquivoFci_OnAfterSave;
        }

        public ArquivoFci(ArquivoFci clone) : this()
        {
            // Chaining to this() first means the event handlers and the empty Items list already
            // exist before CopyBy copies the values from the source object.
            this.CopyBy(clone);
        }

        #region Comportamento de Objeto

        void ArquivoFci_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Replaces Items with a fresh query result, so any in-memory children that were not
            // yet saved are dropped from this object after a select.
            this.Items = DBTaxOne.GetAll<ArquivoFciItem>(new KeyValuePair<string, object>(ArquivoFciItem.FieldsName.ArquivoFciId, this.Id));
        }

        void ArquivoFci_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Each child gets the parent's Id before SaveLines runs, so the saved children point
            // at this row.
            this.Items.ForEach(c => c.ArquivoFciId = this.Id);
            this.SaveLines(this.Items);
        }

        void ArquivoFci_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Every child is marked eState.Delete before the list goes to SaveLines, so the
            // children are handled as deletions together with the parent's removal.
            this.Items.SetState(eState.Delete);
            this.SaveLines(this.Items);
        }
        #endregion

        #region Propriedade

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataCriacao
        {
            get { return m_DataCriacao.GetDateTime(); }
            set { m_DataCriacao.Value = value; }
        }

        public string HashCode
        {
            get { return m_HashCode.GetString(); }
            set { m_HashCode.Value = value; }
        }

        public DateTime DataRecepcao
        {
            get { return m_DataRecepcao.GetDateTime(); }
            set { m_DataRecepcao.Value = value; }
        }

        public DateTime DataValidacao
        {
            get { return m_DataValidacao.GetDateTime(); }
            set { m_DataValidacao.Value = value; }
        }
        
        public string IndicadorValidacao
        {
            get { return m_IndicadorValidacao.GetString(); }
            set { m_IndicadorValidacao.Value = value; }
        }

        #endregion

        #region Propriedades de Leitura e Escrita

        /// <summary>
        /// These two are plain auto-properties with no backing TableAdapterField, unlike the column
        /// properties above. Items is written to the database only through the event handlers.
        /// </summary>
        public ConfiguracaoFCI ConfiguracaoFCI { get; set; }
        public List<ArquivoFciItem> Items { get; set; }

        #endregion
    }
}
