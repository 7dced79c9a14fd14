/*
 * Maps an inventory header row of the InventarioFiscal table through TableAdapter fields and keeps
 * its line items in Items. Each property reads or writes one private TableAdapterField. Handlers
 * registered in the constructor drive the items. Before an add or update, Motivo is filled from
 * MotivoInventario. After an add or update, each item is stamped with the header Id and saved.
 * After a select, the items are loaded, and after a removal they are marked removed and saved.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{

	public class InventarioFiscal : TableAdapter
	{
		private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private TableAdapterField m_DataInventario = new TableAdapterField(FieldsName.DataInventario, FieldsDescription.DataInventario, System.Data.DbType.DateTime);
		/// <summary>
		/// Text fields take a length (50 here) in place of a DbType.
		/// </summary>
		private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 50);
		private TableAdapterField m_MotivoId = new TableAdapterField(FieldsName.MotivoId, FieldsDescription.MotivoId, System.Data.DbType.Int32);
		private TableAdapterField m_Motivo = new TableAdapterField(FieldsName.Motivo, FieldsDescription.Motivo, 100);
		private TableAdapterField m_Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, System.Data.DbType.Int32);

		public struct Definition
		{
			public static readonly String TableName = "InventarioFiscal";
		}

		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DataInventario = "DataInventario";
			public static readonly string CardCode = "CardCode";
			public static readonly string MotivoId = "MotivoId";
			public static readonly string Motivo = "Motivo";
			public static readonly string Utilizacao = "Utilizacao";
		}

		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Entidade";
			public static readonly string DataInventario = "Data Inventário";
			public static readonly string CardCode = "Parceiro de Negócios";
			public static readonly string MotivoId = "MotivoId";
			public static readonly string Motivo = "Motivo";
			public static readonly string Utilizacao = "Utilizacao";
		}

		/// <summary>
		/// Items starts as an empty list, so the save and remove handlers can iterate it even when
		/// no select has run.
		/// </summary>
		public InventarioFiscal()
			: base(Definition.TableName, false)
		{
			Items = new List<InventarioFiscalItem>();
			OnAfterRemove += InventarioFiscal_OnAfterRemove;
			OnAfterSelect += InventarioFiscal_OnAfterSelect;
			// One handler serves both add and update, so the items are saved again after either.
			// They receive whatever Id holds when the event fires.
			OnAfterAdd += InventarioFiscal_OnAfterSave;
			OnAfterUpdate += InventarioFiscal_OnAfterSave;
			OnBeforeAdd += InventarioFiscal_OnBeforeSave;
			OnBeforeUpdate += InventarioFiscal_OnBeforeSave;
		}

		private void InventarioFiscal_OnBeforeSave(object Sender, TableAdapterEventArgs e)
		{
			// Any Motivo the caller set is overwritten with the description of the
			// MotivoInventario whose key is MotivoId.
			Motivo = DBTaxOne.GetByKey<MotivoInventario>(MotivoId).Description;
		}

		private void InventarioFiscal_OnAfterSave(object Sender, TableAdapterEventArgs e)
		{
			// Each item gets the header Id before SaveLines, so the saved rows point back to this
			// header.
			Items.ForEach(c=>c.InventarioFiscalId = Id);
			SaveLines(Items);
		}

		private void InventarioFiscal_OnAfterSelect(object Sender, TableAdapterEventArgs e)
		{
			// Items is replaced by the items whose InventarioFiscalId equals this Id, and any
			// unsaved in-memory items are dropped.
			Items =
				DBTaxOne.GetAll<InventarioFiscalItem>(
					new KeyValuePair<string, object>(InventarioFiscalItem.FieldsName.InventarioFiscalId, Id));
		}

		private void InventarioFiscal_OnAfterRemove(object Sender, TableAdapterEventArgs e)
		{
			// Only the items currently held in Items are marked Removed and handed to SaveLines.
			Items.SetState(eState.Removed);
			SaveLines(Items);
		}

		/// <summary>
		/// this() runs first, so the handlers and an empty Items exist before CopyBy takes values
		/// from the source.
		/// </summary>
		public InventarioFiscal(InventarioFiscal pInventarioFiscal)
			: this()
		{
			CopyBy(pInventarioFiscal);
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

		public DateTime DataInventario
		{
			get { return m_DataInventario.GetDateTime(); }
			set { m_DataInventario.Value = value; }
		}

		public string CardCode
		{
			get { return m_CardCode.GetString(); }
			set { m_CardCode.Value = value; }
		}

		public int MotivoId
		{
			get { return m_MotivoId.GetInt32(); }
			set { m_MotivoId.Value = value; }
		}

		public string Motivo
		{
			get { return m_Motivo.GetString(); }
			set { m_Motivo.Value = value; }
		}

		public int Utilizacao
		{
			get { return m_Utilizacao.GetInt32(); }
			set { m_Utilizacao.Value = value; }
		}

		/// <summary>
		/// The database side of this list changes only through the event handlers above.
		/// </summary>
		public List<InventarioFiscalItem> Items { get; set; }
		#endregion
	}
}
