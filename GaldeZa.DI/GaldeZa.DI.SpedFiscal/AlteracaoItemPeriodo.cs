/*
 * Maps one AlteracaoItemPeriodo row, a period of item changes for an entity, and keeps its child
 * AlteracaoItem records in Items in step with it through adapter events. Before an add or update,
 * children still in eState.none take the parent's state. After an add or update, each child gets
 * the parent's Id and the list is saved. After a select the list is reloaded from the database,
 * and after a remove every child is marked for removal and saved. Items starts as an empty list so
 * these handlers can run on a new record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Entidades;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class AlteracaoItemPeriodo : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataCriacao = "DataCriacao";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataCriacao = "Data de Criação";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        public struct Definition
        {
            public static readonly string TableName = "AlteracaoItemPeriodo";
        }

        private Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private Obberel.DI.TableAdapterField m_EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private Obberel.DI.TableAdapterField m_DataCriacao = new Obberel.DI.TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_DataInicial = new Obberel.DI.TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private Obberel.DI.TableAdapterField m_DataFinal = new Obberel.DI.TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        public AlteracaoItemPeriodo() : base(Definition.TableName)
        {
            this.OnAfterRemove += new Obberel.DI.TableAdapterEventHandler(AlteracaoItemPeriodo_OnAfterRemove);
            this.OnBeforeAdd += Salvar;
            this.OnBeforeUpdate += Salvar;
            this.OnAfterSelect += AlteracaoItemPeriodo_OnAfterSelect;
            this.OnAfterAdd += AlteracaoItemPeriodo_OnAfterSave;
            this.OnAfterUpdate += AlteracaoItemPeriodo_OnAfterSave;
            Items = new List<AlteracaoItem>();
        }

        /// <summary>
        /// Runs before the parent is written. A child still in eState.none inherits the parent's
        /// StateRecord, so a period being added with two untouched items marks both for add as
        /// well. Items that already have a state keep it.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            Items.ForEach(c => ValidarStatus(c));
        }

        private void ValidarStatus(AlteracaoItem c)
        {
            if (c.StateRecord == eState.none)
                c.StateRecord = this.StateRecord;
        }

        /// <summary>
        /// Runs after the parent row is written, so the Id copied into each child is the parent's
        /// Id at that point. SaveLines then writes the children using the states set in Salvar.
        /// </summary>
        private void AlteracaoItemPeriodo_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            this.Items.ForEach(c => c.AlteracaoItemPeriodoId = Id);
            this.SaveLines(Items);
        }
        private void AlteracaoItemPeriodo_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            FillLines();
        }

        /// <summary>
        /// Deletes the children held in Items by marking them eState.Remove and saving the list
        /// after the parent is removed. It works on the loaded list, whereas RemoverItensFilhos
        /// queries the database.
        /// </summary>
        private void AlteracaoItemPeriodo_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            Items.SetState(eState.Remove);
            this.SaveLines(Items);
        }

        public AlteracaoItemPeriodo(AlteracaoItemPeriodo pAlteracaoItemPeriodo) : this()
        {
            CopyBy(pAlteracaoItemPeriodo);
        }

        #region Propriedades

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
        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public List<AlteracaoItem> Items { get; set; }

        #endregion
        
        #region Métodos
        
        /// <summary>
        /// Replaces Items with the children currently stored under this Id. It is called after
        /// every select, so edits made to the previous list are dropped.
        /// </summary>
        public void FillLines()
        {
            Items = ObterItensFilhos();
        }

        private List<AlteracaoItem> ObterItensFilhos()
        {
            return DBTaxOne.GetAll<AlteracaoItem>(new KeyValuePair<string, object>(AlteracaoItem.FieldsName.AlteracaoItemPeriodoId, this.Id));
        }

        /// <summary>
        /// Loads the stored children by this Id and removes each one directly, without touching
        /// Items.
        /// </summary>
        public void RemoverItensFilhos()
        {
            ObterItensFilhos().ForEach(c => c.Remove());
        }
        
        #endregion
    }
}
