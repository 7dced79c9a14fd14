/*
 * Represents a production-order row that owns a list of InsumosConsumidos rows and keeps that list
 * in step with the database through TableAdapter events. After a select, the children are reloaded
 * by parent Id. After an add or update, each child is stamped with this row's Id and saved through
 * SaveLines. After a remove, the children are loaded if the list is empty, marked for deletion and
 * saved the same way. LoadInsumosConsumidos replaces the list wholesale rather than merging into
 * it.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models
{
    public class ItensProduzidos : TableAdapter
    {
        private TableAdapterField m_Id =
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_BlocoKPeriodoId =
            new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        private TableAdapterField m_DataInicioOrdemProducao =
            new TableAdapterField(FieldsName.DataInicioOrdemProducao, FieldsDescription.DataInicioOrdemProducao, DbType.DateTime);
        private TableAdapterField m_DataFimOrdemProducao =
            new TableAdapterField(FieldsName.DataFimOrdemProducao, FieldsDescription.DataFimOrdemProducao, DbType.DateTime);
        private TableAdapterField m_CodigoOrdemProducao =
            new TableAdapterField(FieldsName.CodigoOrdemProducao, FieldsDescription.CodigoOrdemProducao, 30);
        private TableAdapterField m_CodigoItem =
          new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        private TableAdapterField m_NomeItem =
          new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 240);
        private TableAdapterField m_QuantidadeProducaoAcabada =
          new TableAdapterField(FieldsName.QuantidadeProducaoAcabada, FieldsDescription.QuantidadeProducaoAcabada, DbType.Decimal);
        /// <summary>
        /// Boolean column, read back through GetBool.
        /// </summary>
        private TableAdapterField m_MovimentoFechado =
          new TableAdapterField(FieldsName.MovimentoFechado, FieldsDescription.MovimentoFechado, DbType.Boolean);
        private TableAdapterField m_TipoOperacao =
          new TableAdapterField(FieldsName.TipoOperacao, FieldsDescription.TipoOperacao, 1);
        public struct Definition
        {
            /// <summary>
            /// Resolves to "ItensProduzidos", so renaming the class renames the bound table.
            /// </summary>
            public static readonly string TableName = typeof(ItensProduzidos).Name;
        }

        /// <summary>
        /// Column names, each equal to the property it backs.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataInicioOrdemProducao = "DataInicioOrdemProducao";
            public static readonly string DataFimOrdemProducao = "DataFimOrdemProducao";
            public static readonly string CodigoOrdemProducao = "CodigoOrdemProducao";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QuantidadeProducaoAcabada = "QuantidadeProducaoAcabada";
            public static readonly string MovimentoFechado = "MovimentoFechado";
            public static readonly string TipoOperacao = "TipoOperacao";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataInicioOrdemProducao = "Data de início da OP";
            public static readonly string DataFimOrdemProducao = "Data de conclusão da OP";
            public static readonly string CodigoOrdemProducao = "Código da OP";
            public static readonly string CodigoItem = "Código do item produzido";
            public static readonly string NomeItem = "Descrição";
            public static readonly string QuantidadeProducaoAcabada =  "Quantidade de produção acabada";
            public static readonly string MovimentoFechado = "Movimento Fechado";
            public static readonly string TipoOperacao = "Tipo Operação";
        }

        public ItensProduzidos()
            : base(ItensProduzidos.Definition.TableName, false)
        {
            // The list is created before any handler is attached, so the select, save and remove
            // handlers find a list rather than null.
            this.InsumosConsumidos = new List<InsumosConsumidos>();
            // Remove, select, add and update each get an after-handler. Add and update share
            // BlocoK_OnAfterSave, so children are saved the same way whether the parent was new or
            // already stored.
            base.OnAfterRemove += BlocoK_OnAfterRemove;
            base.OnBeforeAdd += Validacaoes;
            base.OnBeforeUpdate += Validacaoes;
            base.OnAfterSelect += BlocoK_OnAfterSelect;
            base.OnAfterAdd += BlocoK_OnAfterSave;
            base.OnAfterUpdate += BlocoK_OnAfterSave;

        }
        private void Validacaoes(object sender, TableAdapterEventArgs e)
        {

        }
        /// <summary>
        /// Runs only after the parent's own add or update, so the Id copied to the children is the
        /// one the parent holds at that point. For example, a parent saved with Id 42 and three
        /// children gives each child BlocoKItensProduzidosId 42, and all three then go to
        /// SaveLines.
        /// </summary>
        private void BlocoK_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.InsumosConsumidos.ForEach(c =>
            {
                c.BlocoKItensProduzidosId = this.Id;
            });
            base.SaveLines(this.InsumosConsumidos);
        }
        /// <summary>
        /// After the parent is read, the children are reloaded by its Id, so the list reflects what
        /// is stored rather than what was in memory.
        /// </summary>
        private void BlocoK_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadInsumosConsumidos();
        }

        private void BlocoK_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // An empty list, such as on a parent removed without first being selected, is filled
            // from the database first. Otherwise the stored children would not be marked for
            // deletion.
            if (this.InsumosConsumidos.IsEmpty())
                LoadInsumosConsumidos();

            // Every row in the list is set to eState.Delete before the bulk save, so SaveLines is
            // handed all children with that state.
            this.InsumosConsumidos.SetState(eState.Delete);
            base.SaveLines(this.InsumosConsumidos);
        }

        /// <summary>
        /// Public and callable directly. It discards the current list, including unsaved children,
        /// and filters on the current Id, so it should run only once Id holds the parent's stored
        /// value.
        /// </summary>
        public void LoadInsumosConsumidos()
        {
            // The type name is fully qualified because, inside this class, InsumosConsumidos names
            // the list property, not the child type.
            this.InsumosConsumidos = DBTaxOne.GetAll<InsumosConsumidos>(new KeyValuePair<string, object>(GaldeZa.DI.SpedFiscal.BlocoKImport.Models.InsumosConsumidos.FieldsName.BlocoKItensProduzidosId, this.Id));
        }

        /// <summary>
        /// Runs the default constructor first so the empty list and all handlers exist, then takes
        /// values from the given instance through CopyBy.
        /// </summary>
        public ItensProduzidos(ItensProduzidos pBlocoKItensProduzidos)
            : this()
        {
            this.CopyBy(pBlocoKItensProduzidos);
        }
        #region Propriedades

        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
        public int BlocoKPeriodoId
        {
            get { return this.m_BlocoKPeriodoId.GetInt32(); }
            set { this.m_BlocoKPeriodoId.Value = value; }
        }
        public DateTime DataInicioOrdemProducao
        {
            get { return this.m_DataInicioOrdemProducao.GetDateTime(); }
            set { this.m_DataInicioOrdemProducao.Value = value; }
        }
        public DateTime DataFimOrdemProducao
        {
            get { return this.m_DataFimOrdemProducao.GetDateTime(); }
            set { this.m_DataFimOrdemProducao.Value = value; }
        }
        public string CodigoOrdemProducao
        {
            get { return this.m_CodigoOrdemProducao.GetString(); }
            set { this.m_CodigoOrdemProducao.Value = value; }
        }
        public string CodigoItem
        {
            get { return this.m_CodigoItem.GetString(); }
            set { this.m_CodigoItem.Value = value; }
        }
        public string NomeItem
        {
            get { return this.m_NomeItem.GetString(); }
            set { this.m_NomeItem.Value = value; }
        }
        public decimal QuantidadeProducaoAcabada
        {
            get { return this.m_QuantidadeProducaoAcabada.GetDecimal(); }
            set { this.m_QuantidadeProducaoAcabada.Value = value; }
        }
        /// <summary>
        /// Boolean column, read back through GetBool.
        /// </summary>
        public bool MovimentoFechado
        {
            get { return this.m_MovimentoFechado.GetBool(); }
            set { this.m_MovimentoFechado.Value = value; }
        }
        public string TipoOperacao
        {
            get { return this.m_TipoOperacao.GetString(); }
            set { this.m_TipoOperacao.Value = value; }
        }
        /// <summary>
        /// Not backed by a TableAdapterField, so it is not a column of this table. Its rows persist
        /// only through the handlers above, which call ForEach and SaveLines on it and so need it
        /// to be non-null.
        /// </summary>
        public List<InsumosConsumidos> InsumosConsumidos { get; set; }
        #endregion
    }
}
