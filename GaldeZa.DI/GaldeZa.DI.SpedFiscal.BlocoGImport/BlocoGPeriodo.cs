/*
 * Maps the BlocoGPeriodo table onto a TableAdapter subclass that is the root of three child lists:
 * Items, CentroCustos and PlanoContas, each linked back through BlocoGPeriodoId. Base-class events
 * keep the lists in step with the row. After a select, all three lists are loaded from DBTaxOne,
 * and each item also loads its movimentos. After an add or update, every child is stamped with
 * this Id and passed to SaveLines, list by list. After a remove, each list is reloaded, given the
 * Removed state and passed to SaveLines. StatusPeriodo and StatusEnum are two views of one stored
 * integer.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;


namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    /// <summary>
    /// Parent of the Items, CentroCustos and PlanoContas lists. These are not columns and are
    /// handled only by the handlers wired in the constructor.
    /// </summary>
    public class BlocoGPeriodo : TableAdapter
    {

        public struct Definition
        {
            public static readonly string TableName = "BlocoGPeriodo";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string ValorSomatorioSaidas = "ValorSomatorioSaidas";
            public static readonly string ValorTotalSaidas = "ValorTotalSaidas";
            public static readonly string StatusPeriodo = "StatusPeriodo";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicio = "Data Inicial";
            public static readonly string DataFim = "Data Final";
            public static readonly string ValorSomatorioSaidas = "ValorSomatorioSaidas";
            public static readonly string ValorTotalSaidas = "ValorTotalSaidas";
            public static readonly string StatusPeriodo = "Status";
        }

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
        private TableAdapterField m_ValorSomatorioSaidas = new TableAdapterField(FieldsName.ValorSomatorioSaidas, FieldsDescription.ValorSomatorioSaidas, DbType.Decimal);
        private TableAdapterField m_ValorTotalSaidas = new TableAdapterField(FieldsName.ValorTotalSaidas, FieldsDescription.ValorTotalSaidas, DbType.Decimal);
        /// <summary>
        /// One integer column backs both StatusPeriodo and StatusEnum.
        /// </summary>
        private TableAdapterField m_StatusPeriodo = new TableAdapterField(FieldsName.StatusPeriodo, FieldsDescription.StatusPeriodo, DbType.Int32);

        /// <summary>
        /// All three lists start empty, so the after-save handler can run ForEach on a fresh
        /// instance.
        /// </summary>
        public BlocoGPeriodo() : base(Definition.TableName, false)
        {
            this.Items = new List<BlocoGItem>();
            this.CentroCustos = new List<BlocoGCentroCusto>();
            this.PlanoContas = new List<BlocoGPlanoContas>();
            
            base.OnAfterRemove += BlocoGPeriodo_OnAfterRemove;
            base.OnAfterSelect += BlocoGPeriodo_OnAfterSelect;
            base.OnAfterAdd += BlocoGPeriodo_OnAfterSave;
            base.OnAfterUpdate += BlocoGPeriodo_OnAfterSave;
        }

        /// <summary>
        /// The lists are saved in a fixed order: Items, then CentroCustos, then PlanoContas. Each
        /// list is stamped with Id right before its own SaveLines call. If SaveLines throws on
        /// Items, the remaining two lists are not reached in this handler.
        /// </summary>
        private void BlocoGPeriodo_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            Items.ForEach(c => c.BlocoGPeriodoId = Id);
            base.SaveLines<BlocoGItem>(Items);
            CentroCustos.ForEach(c => c.BlocoGPeriodoId = Id);
            base.SaveLines<BlocoGCentroCusto>(CentroCustos);
            PlanoContas.ForEach(c => c.BlocoGPeriodoId = Id);
            base.SaveLines<BlocoGPlanoContas>(PlanoContas);
        }

        /// <summary>
        /// Replaces all three lists, discarding any unsaved in-memory changes.
        /// </summary>
        private void BlocoGPeriodo_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            LoadItems();
            LoadCentroCustos();
            LoadPlanoContas();
        }
        /// <summary>
        /// Filters BlocoGPlanoContas on BlocoGPeriodoId equal to this Id. For Id 7 the pair is
        /// (BlocoGPlanoContas.FieldsName.BlocoGPeriodoId, 7).
        /// </summary>
        public void LoadPlanoContas()
        {
            this.PlanoContas =
                DBTaxOne.GetAll<BlocoGPlanoContas>(new KeyValuePair<string, object>(BlocoGPlanoContas.FieldsName.BlocoGPeriodoId, this.Id));
        }

        public void LoadCentroCustos()
        {
            this.CentroCustos =
                DBTaxOne.GetAll<BlocoGCentroCusto>(new KeyValuePair<string, object>(BlocoGCentroCusto.FieldsName.BlocoGPeriodoId, this.Id));
        }

        /// <summary>
        /// Loads the items, then calls LoadMovimentos on each one, so the whole tree down to the
        /// movimentos is in memory. With 3 items this makes one GetAll call for the items plus
        /// three for the movimentos.
        /// </summary>
        public void LoadItems()
        {
            this.Items =
                DBTaxOne.GetAll<BlocoGItem>(new KeyValuePair<string, object>(BlocoGItem.FieldsName.BlocoGPeriodoId, this.Id));
            this.Items.ForEach(c => c.LoadMovimentos());
        }

        /// <summary>
        /// Each list is reloaded from the database right before it is marked Removed, so stored
        /// children are covered whatever the in-memory lists held. Items are reloaded through
        /// LoadItems, which also pulls every item's movimentos.
        /// </summary>
        private void BlocoGPeriodo_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            this.LoadItems();
            Items.SetState(eState.Removed);
            base.SaveLines<BlocoGItem>(Items);
            this.LoadCentroCustos();
            CentroCustos.SetState(eState.Removed);
            base.SaveLines<BlocoGCentroCusto>(CentroCustos);
            this.LoadPlanoContas();
            PlanoContas.SetState(eState.Removed);
            base.SaveLines<BlocoGPlanoContas>(PlanoContas);
        }

        public BlocoGPeriodo(BlocoGPeriodo pBlocoGPeriodo) : this()
        {
            base.CopyBy(pBlocoGPeriodo);
        }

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


        public DateTime DataInicio
        {
            get { return m_DataInicio.GetDateTime(); }
            set { m_DataInicio.Value = value; }
        }


        public DateTime DataFim
        {
            get { return m_DataFim.GetDateTime(); }
            set { m_DataFim.Value = value; }
        }


        public decimal ValorSomatorioSaidas
        {
            get { return m_ValorSomatorioSaidas.GetDecimal(); }
            set { m_ValorSomatorioSaidas.Value = value; }
        }


        public decimal ValorTotalSaidas
        {
            get { return m_ValorTotalSaidas.GetDecimal(); }
            set { m_ValorTotalSaidas.Value = value; }
        }


        public int StatusPeriodo 
        {
            get { return m_StatusPeriodo.GetInt32(); }
            set { m_StatusPeriodo.Value = value; }
        }

        /// <summary>
        /// The cast does not check that the stored integer names a defined StatusPeriodoEnum
        /// member; an undefined value comes back as a bare number of the enum type. Writing through
        /// this property or StatusPeriodo changes the same field.
        /// </summary>
        public StatusPeriodoEnum StatusEnum
        {
            get { return (StatusPeriodoEnum)m_StatusPeriodo.GetInt32(); }
            set { m_StatusPeriodo.Value = (int)value; }
        }



        /// <summary>
        /// Plain lists, not columns. Setting any of them to null makes the after-save handler throw
        /// at its ForEach.
        /// </summary>
        public List<BlocoGItem> Items { get; set; }
        public List<BlocoGCentroCusto> CentroCustos { get; set; }
        public List<BlocoGPlanoContas> PlanoContas { get; set; }
    }

}
