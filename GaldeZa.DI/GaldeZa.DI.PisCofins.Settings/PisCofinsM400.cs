/*
 * Maps one PisCofinsM400 row and keeps its child PisCofinsM410 rows in step with it. The
 * constructor hooks three base events. After an add or an update, one handler stamps every child
 * in RegistrosM410 with this row's Id and saves the list. After a remove, the children are
 * reloaded from the database by that key, marked Removed and saved. So a caller fills
 * RegistrosM410 before saving the parent, and calls CarregarRegistrosM410 to read existing
 * children.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class PisCofinsM400: TableAdapter
	{
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);
		/// <summary>
		/// CodigoCST is a text column with the size argument 4.
		/// </summary>
		private TableAdapterField _CodigoCST = new TableAdapterField(FieldsName.CodigoCST, FieldsDescription.CodigoCST, 4);
		private TableAdapterField _TotalReceitaBruta = new TableAdapterField(FieldsName.TotalReceitaBruta, FieldsDescription.TotalReceitaBruta, System.Data.DbType.Decimal);
		private TableAdapterField _CodigoContaAnalitica = new TableAdapterField(FieldsName.CodigoContaAnalitica, FieldsDescription.CodigoContaAnalitica, 60);
		private TableAdapterField _DescricaoComplNaturezaReceita = new TableAdapterField(FieldsName.DescricaoComplNaturezaReceita, FieldsDescription.DescricaoComplNaturezaReceita, 300);
        private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        /// <summary>
        /// Every instance subscribes these handlers, copies included, since the copy constructor
        /// chains here.
        /// </summary>
        public PisCofinsM400() : base(Definition.TableName, false)
		{
			// Estas ações são executadas por padrão
			OnAfterAdd += PisCofinsM400_DepoisDeAdicionar;
			// Updates reuse the add handler, so each update rewrites the foreign key on every
			// child in the list and saves them all again.
			OnAfterUpdate += PisCofinsM400_DepoisDeAdicionar;
			OnAfterRemove += PisCofinsM400_OnAfterRemove;
        }

		/// <summary>
		/// Runs only after the base has added or updated the parent, so it stamps the children with
		/// the Id held at that point. On a fresh instance the list is empty and SaveLines receives
		/// an empty list. If RegistrosM410 was set to null, ForEach throws NullReferenceException.
		/// </summary>
		private void PisCofinsM400_DepoisDeAdicionar(object sender, TableAdapterEventArgs e)
        {
			RegistrosM410.ForEach(m => m.PisCofinsM400Id = Id);
			SaveLines(RegistrosM410);
        }

		/// <summary>
		/// Reloads first, so the removal covers the children stored in the database rather than the
		/// in-memory list, which is discarded. Children added in memory and never saved are not
		/// touched.
		/// </summary>
		private void PisCofinsM400_OnAfterRemove(object sender, TableAdapterEventArgs e)
		{
			CarregarRegistrosM410();
			RegistrosM410.SetState(eState.Removed);
			SaveLines(RegistrosM410);
		}

		/// <summary>
		/// Queries PisCofinsM410 rows whose PisCofinsM400Id equals the current Id and replaces
		/// RegistrosM410 with the result. Any unsaved entries held before are dropped.
		/// </summary>
		public void CarregarRegistrosM410()
		{
			RegistrosM410 = DBTaxOne.GetAll<PisCofinsM410>(new KeyValuePair<string, object>(PisCofinsM410.FieldsName.PisCofinsM400Id, Id));
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the event handlers are subscribed before
		/// CopyBy runs on the source.
		/// </summary>
		public PisCofinsM400(PisCofinsM400 pisCofinsM400): this() { CopyBy(pisCofinsM400); }

		/// <summary>
		/// Starts as an empty list, so the handlers can iterate it on a new instance. The public
		/// setter lets callers swap in their own list.
		/// </summary>
		public List<PisCofinsM410> RegistrosM410 { get; set; } = new List<PisCofinsM410>();

		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM400";
		}

		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
			public static readonly string CodigoCST = "CodigoCST";
			public static readonly string TotalReceitaBruta = "TotalReceitaBruta";
			public static readonly string CodigoContaAnalitica = "CodigoContaAnalitica";
			public static readonly string DescricaoComplNaturezaReceita = "DescricaoComplNaturezaReceita";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Nº Entidade";
			public static readonly string PisCofinsSettingId = "Nº Configuração Contribuições";
			public static readonly string CodigoCST = "Código CST";
			public static readonly string TotalReceitaBruta = "Total Receita Bruta";
			public static readonly string CodigoContaAnalitica = "Código Conta Analítica";
			public static readonly string DescricaoComplNaturezaReceita = "Descrição Compl. Natureza Receita";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }

		public int Id
		{
			get => _Id.GetInt32();
            set => _Id.Value = value;
        }

		public int EntidadeId
		{
			get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

		public int PisCofinsSettingId
		{
			get => _PisCofinsSettingId.GetInt32();
            set => _PisCofinsSettingId.Value = value;
        }

		public string CodigoCST
		{
			get => _CodigoCST.GetString();
            set => _CodigoCST.Value = value;
        }

		public decimal TotalReceitaBruta
		{
			get => _TotalReceitaBruta.GetDecimal();
            set => _TotalReceitaBruta.Value = value;
        }

		public string CodigoContaAnalitica
		{
			get => _CodigoContaAnalitica.GetString();
            set => _CodigoContaAnalitica.Value = value;
        }

		public string DescricaoComplNaturezaReceita
		{
			get => _DescricaoComplNaturezaReceita.GetString();
            set => _DescricaoComplNaturezaReceita.Value = value;
        }

        public bool GeradoAutomatico
        {
            get => _GeradoAutomatico.GetBool();
            set => _GeradoAutomatico.Value = value;
        }
    }
}
