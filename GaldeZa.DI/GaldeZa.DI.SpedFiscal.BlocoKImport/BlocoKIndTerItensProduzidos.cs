/*
 * Maps one row of the BlocoKIndTerItensProduzidos table, which records an item produced, and
 * manages its BlocoKIndTerInsumosConsumidos children held in the InsumosConsumidos list. The
 * constructor wires handlers to the base adapter's events. After a select, the children are
 * reloaded by this row's Id. After an add or update, each child is stamped with that Id and saved
 * through SaveLines. After a remove, the children are marked eState.Removido and saved the same
 * way. The list is a plain property, not a column, so it reaches the database only through these
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;
using GaldeZa.Tipos.SpedFiscal;
using GaldeZa.DI.SpedFiscal.Shared;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKIndTerItensProduzidos : TableAdapter
    {
        TableAdapterField m_Id                    = new TableAdapterField(FieldsName.Id,                     FieldsDescription.Id,                     DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int column linking the row to a period by its Id. Nothing in this class reads it beyond
        /// its property.
        /// </summary>
        TableAdapterField m_BlocoKPeriodoId       = new TableAdapterField(FieldsName.BlocoKPeriodoId,        FieldsDescription.BlocoKPeriodoId,        DbType.Int32);
        TableAdapterField m_DataProducao          = new TableAdapterField(FieldsName.DataProducao,           FieldsDescription.DataProducao,           DbType.DateTime);
        TableAdapterField m_CodigoItem            = new TableAdapterField(FieldsName.CodigoItem,             FieldsDescription.CodigoItem,             60);
        TableAdapterField m_NomeItem              = new TableAdapterField(FieldsName.NomeItem,               FieldsDescription.NomeItem,               240);
        TableAdapterField m_QuantidadeProduzida   = new TableAdapterField(FieldsName.QuantidadeProduzida,    FieldsDescription.QuantidadeProduzida,    DbType.Decimal);
        TableAdapterField m_NumeroOP              = new TableAdapterField(FieldsName.NumeroOP,               FieldsDescription.NumeroOP,               30);

        public struct Definition
        {
            public static readonly string TableName = "BlocoKIndTerItensProduzidos";
        }

        /// <summary>
        /// Creates the list before any handler can run, because the save handler calls ForEach on
        /// it and would throw on null. Add and update share one handler.
        /// </summary>
        public BlocoKIndTerItensProduzidos()
            : base(Definition.TableName) 
        { 
            InsumosConsumidos = new List<BlocoKIndTerInsumosConsumidos>();

            OnAfterRemove += new TableAdapterEventHandler(BlocoK_OnAfterRemove);
            OnAfterSelect += new TableAdapterEventHandler(BlocoK_OnAfterSelect);
            OnAfterAdd += new TableAdapterEventHandler(BlocoK_OnAfterSave);
            OnAfterUpdate += new TableAdapterEventHandler(BlocoK_OnAfterSave);
        }

        /// <summary>
        /// Runs after an add or an update. It stamps each child with this row's Id first and only
        /// then calls SaveLines, so a child created before the parent was saved does not keep
        /// whatever link it had. For example, with Id 42, every child's BlocoKIndTerItensProduzidos
        /// becomes 42 before saving.
        /// </summary>
        private void BlocoK_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            InsumosConsumidos.ForEach(c => c.BlocoKIndTerItensProduzidos = Id);
            SaveLines(InsumosConsumidos);
        }

        /// <summary>
        /// Reloading here replaces any list held in memory with the children stored for this Id.
        /// </summary>
        private void BlocoK_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadInsumosConsumidos();
        }

        /// <summary>
        /// Removing the parent carries through to its children. If none are in memory, they are
        /// fetched first, so children never loaded are still reached. A non-empty list is used as
        /// it stands, without reloading. The list is then set to eState.Removido and handed to
        /// SaveLines.
        /// </summary>
        private void BlocoK_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            if (InsumosConsumidos.IsEmpty())
            {
                LoadInsumosConsumidos();
            }

            InsumosConsumidos.SetState(eState.Removido);
            SaveLines(InsumosConsumidos);
        }

        /// <summary>
        /// Replaces InsumosConsumidos with the rows returned by DBGaldeZa.GetAll whose
        /// BlocoKIndTerItensProduzidos column equals this Id. With Id 42, it asks for rows where
        /// that column is 42. Children held only in the old list are dropped.
        /// </summary>
        public void LoadInsumosConsumidos()
        {
            InsumosConsumidos = DBGaldeZa.GetAll<BlocoKIndTerInsumosConsumidos>(new KeyValuePair<string, object>(BlocoKIndTerInsumosConsumidos.FieldsName.BlocoKIndTerItensProduzidos, Id));
        }

        /// <summary>
        /// Returns a new map on each call. Unlike the child's map, it includes Id, and it leaves
        /// out BlocoKPeriodoId and NomeItem.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.Id, FieldsDescription.Id },
                { FieldsName.DataProducao, FieldsDescription.DataProducao },
                { FieldsName.CodigoItem, FieldsDescription.CodigoItem },
                { FieldsName.QuantidadeProduzida, FieldsDescription.QuantidadeProduzida},
                { FieldsName.NumeroOP, FieldsDescription.NumeroOP}
            };
        }
        #region Estrutura

        public struct FieldsName
        {
            public static readonly string Id                  = "Id";
            public static readonly string BlocoKPeriodoId     = "BlocoKPeriodoId";
            public static readonly string DataProducao        = "DataProducao";
            public static readonly string CodigoItem          = "CodigoItem";
            public static readonly string NomeItem            = "NomeItem";
            public static readonly string QuantidadeProduzida = "QuantidadeProduzida";
            public static readonly string NumeroOP            = "NumeroOP";
        }

        public struct FieldsDescription
        {
            public static readonly string Id                  = "Nº";
            public static readonly string BlocoKPeriodoId     = "BlocoKPeriodoId";
            public static readonly string DataProducao        = "Data do reconhecimento da produção";
            public static readonly string CodigoItem          = "Código do Item";
            public static readonly string NomeItem            = "Descrição";
            public static readonly string QuantidadeProduzida = "Quantidade Produzida";
            public static readonly string NumeroOP            = "Número Ordem Produção";
        }
        #endregion

        /// <summary>
        /// this() runs first, so the list exists and the handlers are wired before CopyBy copies
        /// from the given instance.
        /// </summary>
        public BlocoKIndTerItensProduzidos(BlocoKIndTerItensProduzidos pBlocoKIndTerItensProduzidos)
            : this() { CopyBy(pBlocoKIndTerItensProduzidos); }

        public int Id                           { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int BlocoKPeriodoId              { get { return m_BlocoKPeriodoId.GetInt32(); } set { m_BlocoKPeriodoId.Value = value; } }
        public DateTime DataProducao            { get { return m_DataProducao.GetDateTime(); } set { m_DataProducao.Value = value; } }
        public string CodigoItem                { get { return m_CodigoItem.GetString(); } set { m_CodigoItem.Value = value; } }
        public string NomeItem                  { get { return m_NomeItem.GetString(); } set { m_NomeItem.Value = value; } }
        public decimal QuantidadeProduzida      { get { return m_QuantidadeProduzida.GetDecimal(); } set { m_QuantidadeProduzida.Value = value; } }
        public string NumeroOP                  { get { return m_NumeroOP.GetString(); } set { m_NumeroOP.Value = value; } }
        /// <summary>
        /// Auto-property rather than a TableAdapterField, so it lives only on this object. The save
        /// handler calls ForEach on it and would throw if null were assigned.
        /// </summary>
        public List<BlocoKIndTerInsumosConsumidos> InsumosConsumidos { get; set; }
    }

}
