/*
 * Holds one effective-date record (Entidade, DataVigencia) and the child RelationCfopCstSetting
 * lines that belong to it, all kept in a TableAdapter table. Before an add or update, the record
 * is checked: the date must be set and no other row may share it. After an add or update, the Id
 * is copied into every child line and those lines are saved. After a remove, every child line is
 * marked removed and saved. Only the lines held in RelationCfopCstSettings are touched, so
 * FillLines must be called before a removal or update if the stored lines should be affected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Comum;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RelacaoCfopCst
{
    public class RelationCfopCst : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RelationCfopCst";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataVigencia = "DataVigencia";
        }

        public struct FieldsDescrition
        {
            public static readonly string Id = "Id";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataVigencia = "Data de Vigência";
        }

        /// <summary>
        /// Primary column of the record. Child lines point back to it through their
        /// RelationCfopCstId.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescrition.Id, DbType.Int32, 11,
            0, true, true);

        private TableAdapterField m_Entidade =
            new TableAdapterField(FieldsName.Entidade, FieldsDescrition.Entidade, DbType.Int32);

        private TableAdapterField m_DataVigencia =
            new TableAdapterField(FieldsName.DataVigencia, FieldsDescrition.DataVigencia, DbType.DateTime);

        public RelationCfopCst() : base(Definition.TableName, false)
        {
            OnAfterRemove += RelationCfopCst_OnAfterRemove;
            OnAfterAdd += RelationCfopCst_OnAfterAdd;
            // The update event reuses the add handler, so lines added after the first save are
            // stamped with the Id and saved as well.
            OnAfterUpdate += RelationCfopCst_OnAfterAdd;
            OnBeforeAdd += RelationCfopCst_OnBeforeAdd;
            OnBeforeUpdate += RelationCfopCst_OnBeforeUpdate;

            // The list starts empty rather than null, so the after-event handlers can iterate it
            // even if FillLines was never called.
            RelationCfopCstSettings = new List<RelationCfopCstSetting>();
        }

        private void RelationCfopCst_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            Validate();
            ValidarDataExistente();
        }

        private void RelationCfopCst_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            Validate();
            ValidarDataExistente();
        }

        private void RelationCfopCst_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Every line held in memory is marked removed before saving, so SaveLines deletes them
            // along with the parent.
            RelationCfopCstSettings.SetState(eState.Removed);
            SaveLines(RelationCfopCstSettings);
        }

        private void RelationCfopCst_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Runs after the parent is stored, so each line gets the parent's current Id before it
            // is written.
            RelationCfopCstSettings.ForEach(c => c.RelationCfopCstId = Id);
            SaveLines(RelationCfopCstSettings);
        }

        public RelationCfopCst(RelationCfopCst relationCfopCst) : this()
        {
            // Chains to this() so the event handlers and the empty line list are in place before
            // CopyBy runs.
            CopyBy(relationCfopCst);
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int Entidade
        {
            get => m_Entidade.GetInt32();
            set => m_Entidade.Value = value;
        }

        public DateTime DataVigencia
        {
            get => m_DataVigencia.GetDateTime();
            set => m_DataVigencia.Value = value;
        }

        public List<RelationCfopCstSetting> RelationCfopCstSettings { get; set; }

        /// <summary>
        /// Resets LogCollection and throws at once when DataVigencia is still DateTime.MinValue,
        /// meaning it was never set. Otherwise it returns whether the log is empty.
        /// </summary>
        public bool Validate()
        {
            LogCollection = new List<Log>();

            if (DataVigencia == DateTime.MinValue)
            {
                throw new Exception("A Data de Vigência não pode ficar em branco");
            }

            return LogCollection.IsEmpty();
        }

        public void FillLines()
        {
            // Replaces the in-memory list with the stored lines whose RelationCfopCstId equals
            // this record's Id.
            RelationCfopCstSettings = DBGaldeZa.GetAll<RelationCfopCstSetting>(new KeyValuePair<string, object>(
                RelationCfopCstSetting.FieldsName.RelationCfopCstId,
                Id));
        }

        public void ValidarDataExistente()
        {
            // Loads every row with the same DataVigencia and throws if any of them has a different
            // Id. For example, if row 5 holds a date, saving row 3 with that date throws, while
            // re-saving row 5 passes because it matches only itself.
            if (DBGaldeZa.GetAll<RelationCfopCst>(new KeyValuePair<string, object>(FieldsName.DataVigencia, DataVigencia))
                .Exists(c => c.Id != Id && c.DataVigencia == DataVigencia))
            {
                throw new Exception("Não pode haver duas datas de vigências iguais.");
            }
        }
    }
}
