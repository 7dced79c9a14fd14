/*
 * Maps one row of the table named in Definition.TableName to typed properties, each backed by a
 * TableAdapterField. It also keeps a list of LcdprContasBancarias child rows in step with that row
 * through the adapter's lifecycle events. After a select, the children whose
 * LcdprEntidadeBancariaId equals ID are loaded, each with its own LcdprContasRazao rows. After an
 * add or update, every child is stamped with the parent ID and passed to SaveLines. A remove
 * reloads the children beforehand, then marks them Deleted and saves them again afterwards.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
	/// <summary>
	/// Clase que representa la tabla LcdprEntidadeBancaria
	/// </summary>
	public class LcdprEntidadeBancaria : TableAdapter
	{
		/// <summary>
		/// Handlers are wired here, so every instance reacts to its own add, select, update and
		/// remove. The list starts empty so the add and update handlers can iterate it even when
		/// nothing was selected first.
		/// </summary>
		public LcdprEntidadeBancaria() : base(Definition.TableName, false)
        {
			OnAfterAdd += LcdprContasBancarias_OnAfterAdd;
			OnAfterSelect += LcdprContasBancarias_OnAfterSelect;
			OnAfterUpdate += LcdprContasBancarias_OnAfterUpdate;
			OnBeforeRemove += LcdprContasBancarias_OnBeforeRemove;
			OnAfterRemove += LcdprContasBancarias_OnAfterRemove;
			LcdprTipoContasBancariasList = new List<LcdprContasBancarias>();
        }
		#region Estructura de la tabla

		public struct Definition
		{
			public static readonly string TableName = "LcdprEntidadeBancaria";
		}

		public struct FieldsName
		{
			public static readonly string ID = "ID";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string RazaoSocial = "RazaoSocial";
		}

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
        }

        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 100);

        #endregion

        public int ID
		{
			get { return m_ID.GetInt32(); }
			set { m_ID.Value = value; }
		}

		public int EntidadeId
		{
			get { return m_EntidadeId.GetInt32(); }
			set { m_EntidadeId.Value = value; }
		}

		public string RazaoSocial
		{
			get { return m_RazaoSocial.GetString(); }
			set { m_RazaoSocial.Value = value; }
		}

        #region Campo y metodos de vistas relacionadas

        /// <summary>
        /// Child rows owned by this entity. The select and before-remove handlers replace the whole
        /// list, so a reference taken before those events still points to the old list.
        /// </summary>
        public List<LcdprContasBancarias> LcdprTipoContasBancariasList
        {
            get;
            set;
        }

        private void LcdprContasBancarias_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Relies on the before-remove handler having reloaded the list from the database, so
            // the rows marked Deleted are the stored children, not only those added in memory.
            LcdprTipoContasBancariasList.SetState(eState.Deleted);
            SaveLines(LcdprTipoContasBancariasList);
        }

        private void LcdprContasBancarias_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            LcdprTipoContasBancariasList = DBTaxOne.GetAll<LcdprContasBancarias>(
               new KeyValuePair<string, object>(LcdprContasBancarias.FieldsName.LcdprEntidadeBancariaId, ID));
            SaveLines(LcdprTipoContasBancariasList);
        }

        private void LcdprContasBancarias_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            // Each child is given the database name of a fresh DBTaxOne instance before saving;
            // only the update path does this.
            LcdprTipoContasBancariasList.ForEach(c => c.DBName = new DBTaxOne().DataBaseName);
            LcdprTipoContasBancariasList.ForEach(c => c.LcdprEntidadeBancariaId = ID);
            SaveLines(LcdprTipoContasBancariasList);
        }

        private void LcdprContasBancarias_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LcdprTipoContasBancariasList = DBTaxOne.GetAll<LcdprContasBancarias>(
              new KeyValuePair<string, object>(LcdprContasBancarias.FieldsName.LcdprEntidadeBancariaId, ID));
            LcdprTipoContasBancariasList.ForEach(c =>
            {
                // Runs one query per bank account, so an entity with N accounts costs N + 1 GetAll
                // calls; for example, 3 accounts means 4 calls.
                c.LcdprContasRazaoList = DBTaxOne.GetAll<LcdprContasRazao>(
                new KeyValuePair<string, object>(LcdprContasRazao.FieldsName.LcdprContaBancariaId, c.ID));
            });
        }

        private void LcdprContasBancarias_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Runs after the add, so the ID stamped here is the parent's value at that point; an
            // empty list is simply passed to SaveLines as it is.
            LcdprTipoContasBancariasList.ForEach(c => c.LcdprEntidadeBancariaId = ID);
            SaveLines(LcdprTipoContasBancariasList);
        }

        #endregion

    }
}
