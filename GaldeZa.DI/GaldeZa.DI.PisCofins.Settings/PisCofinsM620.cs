/*
 * Maps one adjustment row to typed properties and keeps a single list of PisCofinsM625 child rows,
 * tied to it through their PisCofinsM620Id column. Handlers attached in the constructor fetch
 * those children after a select. After an add or update they stamp the children with this row's Id
 * and pass them to SaveLines. After a remove they flag the children Removed before SaveLines. Two
 * enum properties are alternate views of integer columns, NumProcesso is cut to 255 characters on
 * write, and a static method builds a map from column names to header text.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{

    /// <summary>
    /// Ajuste Contribuição Cofins. Sped M620
    /// </summary>
	public class PisCofinsM620 : TableAdapter
    {
		#region Const.
		/// <summary>
		/// Table name passed to the base constructor.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM620";
		}

		/// <summary>
		/// Column names for this table. PisCofinsM610Id is the column the M610 parent filters on
		/// when loading and writes its own Id into when saving.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DocDate = "DocDate";
			public static readonly string IndTipoAjusteId = "IndTipoAjusteId";
			public static readonly string ValorAjuste = "ValorAjuste";
			public static readonly string CodAjuste = "CodAjuste";
			public static readonly string NumProcesso = "NumProcesso";
			public static readonly string DescricaoAjuste = "DescricaoAjuste";
			public static readonly string DataReferencia = "DataReferencia";
			public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
			public static readonly string CodigoContribSocial = "CodigoContribSocial";
			public static readonly string GeradoAutomatico = "GeradoAutomatico";
		}

		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Entidade";
			public static readonly string DocDate = "Data de Operação";
			public static readonly string IndTipoAjusteId = "Indicador do tipo de ajuste";
			public static readonly string ValorAjuste = "Valor Ajuste";
			public static readonly string CodAjuste = "Código do ajuste";
			public static readonly string NumProcesso = "Número do processo";
			public static readonly string DescricaoAjuste = "Descrição resumida do ajuste";
			public static readonly string DataReferencia = "Data de referência do ajuste";
			public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
			public static readonly string CodigoContribSocial = "Código Contrib. Social";
			public static readonly string GeradoAutomatico = "Gerado Automático";


		}
		#endregion

		#region Alias dos Campos
		/// <summary>
		/// Id is the only field built with the extended constructor arguments. The two string
		/// fields below pass a length of 255 or 200 in place of a DbType.
		/// </summary>
		private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_IndTipoAjusteId = new TableAdapterField(FieldsName.IndTipoAjusteId, FieldsDescription.IndTipoAjusteId, System.Data.DbType.Int32);
        private TableAdapterField m_ValorAjuste = new TableAdapterField(FieldsName.ValorAjuste, FieldsDescription.ValorAjuste, System.Data.DbType.Decimal);
        private TableAdapterField m_CodAjuste = new TableAdapterField(FieldsName.CodAjuste, FieldsDescription.CodAjuste, System.Data.DbType.Int32);
        private TableAdapterField m_NumProcesso = new TableAdapterField(FieldsName.NumProcesso, FieldsDescription.NumProcesso, 255);
        private TableAdapterField m_DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        private TableAdapterField m_PisCofinsM610Id = new TableAdapterField(FieldsName.PisCofinsM610Id, FieldsDescription.PisCofinsM610Id, System.Data.DbType.Int32);
		private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
		private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);
		#endregion


		/// <summary>
		/// Starts as an empty list rather than null, so a new row can be saved or removed before
		/// any select has filled it.
		/// </summary>
		public List<PisCofinsM625> RegistrosM625 { get; set; } = new List<PisCofinsM625>();

		/// <summary>
		/// Add and update share one handler, so the M625 lines are saved the same way on both
		/// paths.
		/// </summary>
		public PisCofinsM620() : base(Definition.TableName, false)
		{
			OnAfterRemove += PisCofinsM620_OnAfterRemove;

			OnAfterSelect += PisCofinsM620_OnAfterSelect;
			OnAfterAdd += PisCofinsM620_OnAfterSave;
			OnAfterUpdate += PisCofinsM620_OnAfterSave;
		}

		/// <summary>
		/// Runs this() first, so the M625 handlers are attached before CopyBy runs.
		/// </summary>
		public PisCofinsM620(PisCofinsM620 pisCofinsM620) : this()
		{
			this.CopyBy(pisCofinsM620);
		}

		/// <summary>
		/// Flags each M625 line as Removed and hands the list to SaveLines. Only lines present in
		/// RegistrosM625 at that moment are sent.
		/// </summary>
		private void PisCofinsM620_OnAfterRemove(object sender, TableAdapterEventArgs e)
		{
			RegistrosM625.SetState(eState.Removed);
			SaveLines(RegistrosM625);
		}

		/// <summary>
		/// Writes this row's Id into every M625 line before saving. A line added while the parent
		/// still had no key is saved with whatever key Id holds when the handler runs.
		/// </summary>
		private void PisCofinsM620_OnAfterSave(object sender, TableAdapterEventArgs e)
		{
			RegistrosM625.ForEach(m => { m.PisCofinsM620Id = Id; }) ;
			SaveLines(RegistrosM625);
		}

		/// <summary>
		/// Replaces RegistrosM625 with the lines whose PisCofinsM620Id equals this Id, using the
		/// same fetch as LoadListM225.
		/// </summary>
		private void PisCofinsM620_OnAfterSelect(object sender, TableAdapterEventArgs e)
		{
			RegistrosM625 = DBTaxOne.GetAll<PisCofinsM625>(new KeyValuePair<string, object>(PisCofinsM625.FieldsName.PisCofinsM620Id, Id));
		}

		/// <summary>
		/// Public way to reload the M625 lines outside a select; it just calls LoadListM225.
		/// </summary>
		public void LoadValores()
		{
			LoadListM225();
		}

		/// <summary>
		/// Assigns a new list, so a reference to the old list taken earlier no longer reflects
		/// RegistrosM625.
		/// </summary>
		private void LoadListM225()
		{
			RegistrosM625 = DBTaxOne.GetAll<PisCofinsM625>(new KeyValuePair<string, object>(PisCofinsM625.FieldsName.PisCofinsM620Id, Id));
		}

		#region Properts
		/// <summary>
		/// Typed wrappers: each setter writes the field's Value, and each getter converts through
		/// GetInt32, GetDateTime, GetDecimal, GetString or GetBool.
		/// </summary>
		public int Id { set { m_id.Value = value; } get { return m_id.GetInt32(); } }
        public int EntidadeId { set { m_EntidadeId.Value = value; }get{ return m_EntidadeId.GetInt32(); } }
        public DateTime DocDate { set{ m_DocDate.Value = value; }get{ return m_DocDate.GetDateTime(); } }
        public int PisCofinsM610Id { set{ m_PisCofinsM610Id.Value = value; }get{ return m_PisCofinsM610Id.GetInt32(); } }
        public int IndTipoAjusteId { set{ m_IndTipoAjusteId.Value = value; }get{ return m_IndTipoAjusteId.GetInt32(); } }
        /// <summary>
        /// Enum view over IndTipoAjusteId, written through To&lt;int&gt;() and read back by a cast.
        /// Numbers with no named member come back as unnamed enum values rather than failing.
        /// </summary>
        public IndicadorTipoAjusteEnum IndicadorTipoAjusteEnum { set { IndTipoAjusteId = value.To<int>(); }get{ return (IndicadorTipoAjusteEnum)IndTipoAjusteId; } }
        public decimal ValorAjuste { set{ m_ValorAjuste.Value = value; }get{ return m_ValorAjuste.GetDecimal(); } }
        public int CodAjuste { set{ m_CodAjuste.Value = value; }get{ return m_CodAjuste.GetInt32(); } }
        /// <summary>
        /// Same enum-over-int pattern, over CodAjuste.
        /// </summary>
        public AjustesContribuicaoCreditosEnum AjustesContribuicaoCreditosEnum { set { CodAjuste = value.To<int>(); }get{ return (AjustesContribuicaoCreditosEnum)CodAjuste; } }
        public string NumProcesso 
		{
			set 
			{
				// Truncates to the 255 length declared on m_NumProcesso. A 300-character value
				// keeps its first 255 characters, while null or anything up to 255 characters is
				// stored as given.
				if (value != null && value.Length > 255)
					m_NumProcesso.Value = value.Substring(0, 255);
				else
					m_NumProcesso.Value = value; 
			}
			get
			{
				return m_NumProcesso.GetString(); 
			} 
		}
		public string DescricaoAjuste { set{ m_DescricaoAjuste.Value = value; }get{ return m_DescricaoAjuste.GetString(); } }
        public DateTime DataReferencia { set{ m_DataReferencia.Value = value; }get{ return m_DataReferencia.GetDateTime(); } }
        public int CodigoContribSocial { set{ m_CodigoContribSocial.Value = value; }get{ return m_CodigoContribSocial.GetInt32(); } }
        public bool GeradoAutomatico { set{ m_GeradoAutomatico.Value = value; }get{ return m_GeradoAutomatico.GetBool(); } }

		/// <summary>
		/// Builds a new dictionary on every call, mapping eight column names to header text. Id,
		/// PisCofinsM610Id, CodigoContribSocial and GeradoAutomatico are left out.
		/// </summary>
		public static Dictionary<string, string> ObterColunasExcel()
		{
			// Indexer initializers assign rather than add, so a repeated key would overwrite the
			// earlier header instead of throwing. NumProcesso gets its own header text here
			// instead of its FieldsDescription label.
			return new Dictionary<string, string>
			{
				[FieldsName.EntidadeId] = FieldsDescription.EntidadeId,
				[FieldsName.DocDate] = FieldsDescription.DocDate,
				[FieldsName.IndTipoAjusteId] = FieldsDescription.IndTipoAjusteId,
				[FieldsName.CodAjuste] = FieldsDescription.CodAjuste,
				[FieldsName.ValorAjuste] = FieldsDescription.ValorAjuste,
				[FieldsName.NumProcesso] = "Número do processo (Chave da Nfe)",
				[FieldsName.DataReferencia] = FieldsDescription.DataReferencia,
				[FieldsName.DescricaoAjuste] = FieldsDescription.DescricaoAjuste
			};
		}

		#endregion
	}

}
