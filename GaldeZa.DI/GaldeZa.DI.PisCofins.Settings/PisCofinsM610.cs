/*
 * Maps one database row to typed properties and keeps four lists of child rows (M611, M615, M620
 * and M630) in step with it. Each property reads or writes a TableAdapterField built from the
 * column-name and label constants, and the base class gets the table name. Handlers attached in
 * the constructor drive the children. After a select, all four lists are fetched by this row's Id.
 * After an add or update, each child is stamped with Id and handed to SaveLines. After a remove,
 * each list is flagged Removed and handed to SaveLines. Only the rows held in a list when its
 * handler runs are passed on.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
	/// <summary>
	/// Row type whose Id is the parent key for the M611, M615, M620 and M630 child types. Each of
	/// those types has a PisCofinsM610Id column, which this class filters on when loading and
	/// writes into when saving.
	/// </summary>
	public class PisCofinsM610 : TableAdapter
    {
		#region Const.
		/// <summary>
		/// Holds the table name handed to the base constructor.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM610";
		}

		/// <summary>
		/// Column names, used as the first constructor argument of each TableAdapterField below.
		/// Renaming one here changes which column that field is declared with.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DocDate = "DocDate";
			public static readonly string CodigoContribSocial = "CodigoContribSocial";
			public static readonly string ValorReceitaBruta = "ValorReceitaBruta";
			public static readonly string ValorBaseCalculoContribuicao = "ValorBaseCalculoContribuicao";
			public static readonly string ValorAjusteAcrescimoBaseContribuicao = "ValorAjusteAcrescimoBaseContribuicao";
			public static readonly string ValorAjusteReducaoBaseContribuicao = "ValorAjusteReducaoBaseContribuicao";
			public static readonly string ValorBaseCalculoContribuicaoAjustada = "ValorBaseCalculoContribuicaoAjustada";
			public static readonly string AliqCofins = "AliqCofins";
			public static readonly string BaseCofinsQuantidade = "BaseCofinsQuantidade";
			public static readonly string AliqCofinsQuantidade = "AliqCofinsQuantidade";
			public static readonly string ValorTotalContribuicao = "ValorTotalContribuicao";
			public static readonly string ValorAjusteAcrescimo = "ValorAjusteAcrescimo";
			public static readonly string ValorAjusteReducao = "ValorAjusteReducao";
			public static readonly string ValorContribDiferirPeriodo = "ValorContribDiferirPeriodo";
			public static readonly string ValorContribDiferirPeriodoAnterior = "ValorContribDiferirPeriodoAnterior";
			public static readonly string ValorTotalContribPeriodo = "ValorTotalContribPeriodo";
			public static readonly string PisCofinsM600Id = "PisCofinsM600Id";
		}

		/// <summary>
		/// Display labels, paired with each column name as the second TableAdapterField argument.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Nº Entidade";
			public static readonly string DocDate = "Data de Operação";
			public static readonly string CodigoContribSocial = "Código da contribuição social apurada no período";
			public static readonly string ValorReceitaBruta = "Valor da Receita Bruta";
			public static readonly string ValorBaseCalculoContribuicao = "Valor da Base de Cálculo da Contribuição";
			public static readonly string ValorAjusteAcrescimoBaseContribuicao = "ValorAjusteAcrescimoBaseContribuicao";
			public static readonly string ValorAjusteReducaoBaseContribuicao = "ValorAjusteReducaoBaseContribuicao";
			public static readonly string ValorBaseCalculoContribuicaoAjustada = "ValorBaseCalculoContribuicaoAjustada";
			public static readonly string AliqCofins = "Alíquota do COFINS (em percentual)";
			public static readonly string BaseCofinsQuantidade = "Quantidade – Base de cálculo COFINS";
			public static readonly string AliqCofinsQuantidade = "Alíquota do COFINS (em reais)";
			public static readonly string ValorTotalContribuicao = "Valor total da contribuição social apurada";
			public static readonly string ValorAjusteAcrescimo = "Valor total dos ajustes de acréscimo";
			public static readonly string ValorAjusteReducao = "Valor total dos ajustes de redução";
			public static readonly string ValorContribDiferirPeriodo = "Valor da contribuição a diferir no período";
			public static readonly string ValorContribDiferirPeriodoAnterior = "Valor da contribuição diferida em períodos anteriores";
			public static readonly string ValorTotalContribPeriodo = "Valor Total da Contribuição do Período";
			public static readonly string PisCofinsM600Id = "PisCofinsM600Id";
		}
		#endregion

		#region Alias dos Campos
		/// <summary>
		/// Only the Id field uses the longer constructor, passing 11, 0 and two true flags. Every
		/// other field passes just a name, a label and a DbType.
		/// </summary>
		private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        private TableAdapterField m_ValorReceitaBruta = new TableAdapterField(FieldsName.ValorReceitaBruta, FieldsDescription.ValorReceitaBruta, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorBaseCalculoContribuicao = new TableAdapterField(FieldsName.ValorBaseCalculoContribuicao, FieldsDescription.ValorBaseCalculoContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimoBaseContribuicao = new TableAdapterField(FieldsName.ValorAjusteAcrescimoBaseContribuicao, FieldsDescription.ValorAjusteAcrescimoBaseContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducaoBaseContribuicao = new TableAdapterField(FieldsName.ValorAjusteReducaoBaseContribuicao, FieldsDescription.ValorAjusteReducaoBaseContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorBaseCalculoContribuicaoAjustada = new TableAdapterField(FieldsName.ValorBaseCalculoContribuicaoAjustada, FieldsDescription.ValorBaseCalculoContribuicaoAjustada, System.Data.DbType.Decimal);
        private TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, System.Data.DbType.Decimal);
        private TableAdapterField m_BaseCofinsQuantidade = new TableAdapterField(FieldsName.BaseCofinsQuantidade, FieldsDescription.BaseCofinsQuantidade, System.Data.DbType.Decimal);
        private TableAdapterField m_AliqCofinsQuantidade = new TableAdapterField(FieldsName.AliqCofinsQuantidade, FieldsDescription.AliqCofinsQuantidade, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribuicao = new TableAdapterField(FieldsName.ValorTotalContribuicao, FieldsDescription.ValorTotalContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimo = new TableAdapterField(FieldsName.ValorAjusteAcrescimo, FieldsDescription.ValorAjusteAcrescimo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducao = new TableAdapterField(FieldsName.ValorAjusteReducao, FieldsDescription.ValorAjusteReducao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribDiferirPeriodo = new TableAdapterField(FieldsName.ValorContribDiferirPeriodo, FieldsDescription.ValorContribDiferirPeriodo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribDiferirPeriodoAnterior = new TableAdapterField(FieldsName.ValorContribDiferirPeriodoAnterior, FieldsDescription.ValorContribDiferirPeriodoAnterior, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribPeriodo = new TableAdapterField(FieldsName.ValorTotalContribPeriodo, FieldsDescription.ValorTotalContribPeriodo, System.Data.DbType.Decimal);
		/// <summary>
		/// Stores the Id of a PisCofinsM600 row. Unlike the child lists, it is only held as a value
		/// and is never loaded or saved by the handlers in this class.
		/// </summary>
		private TableAdapterField m_PisCofinsM600Id = new TableAdapterField(FieldsName.PisCofinsM600Id, FieldsDescription.PisCofinsM600Id, System.Data.DbType.Int32);
		#endregion


		/// <summary>
		/// The child lists are created empty before the handlers are wired, so a new instance can
		/// be saved or removed without null lists. A record that has not been selected starts with
		/// no children.
		/// </summary>
		public PisCofinsM610() : base(Definition.TableName, false) {
			M611List = new List<PisCofinsM611> ();
			M615List = new List<PisCofinsM615>();
			M620List = new List<PisCofinsM620> ();
			M630List = new List<PisCofinsM630>();

			// These are events of the base class. Add and update share one handler, so both paths
			// save children the same way.
			OnAfterRemove += PisCofinsM610_OnAfterRemove;

			OnAfterSelect += PisCofinsM610_OnAfterSelect;
			OnAfterAdd += PisCofinsM610_OnAfterSave;
			OnAfterUpdate += PisCofinsM610_OnAfterSave;
		}

		/// <summary>
		/// Runs after the row itself has been added or updated. It walks the lists in the order
		/// M611, M615, M620, M630 and calls SaveLines once per list. Each step first writes this
		/// row's Id into every child, so lines are saved carrying the current parent key. For
		/// example, a new line built with PisCofinsM610Id 0 under parent Id 42 is saved with 42. An
		/// empty list goes through both calls with nothing to stamp.
		/// </summary>
		private void PisCofinsM610_OnAfterSave(object sender, TableAdapterEventArgs e)
		{
			M611List.ForEach(c => { c.PisCofinsM610Id = Id; });
			SaveLines(M611List);

			M615List.ForEach(c => { c.PisCofinsM610Id = Id; });
			SaveLines(M615List);

			M620List.ForEach(c => { c.PisCofinsM610Id = Id; });
			SaveLines(M620List);

			M630List.ForEach(c => { c.PisCofinsM610Id = Id; });
			SaveLines(M630List);
		}

		/// <summary>
		/// Replaces M611List with the list GetAll returns for children whose PisCofinsM610Id equals
		/// this Id. The earlier list object is dropped, along with any unsaved lines it held. Call
		/// this only once Id holds the wanted key, because the filter uses its value at the moment
		/// of the call.
		/// </summary>
		public void LoadListM611()
		{
			M611List = DBTaxOne.GetAll<PisCofinsM611>(new KeyValuePair<string, object>(PisCofinsM611.FieldsName.PisCofinsM610Id, Id));
		}
		/// <summary>
		/// Same replace-by-filter pattern as LoadListM611, for the M615 children.
		/// </summary>
		public void LoadListM615()
		{
			M615List = DBTaxOne.GetAll<PisCofinsM615>(new KeyValuePair<string, object>(PisCofinsM615.FieldsName.PisCofinsM610Id, Id));
		}

		/// <summary>
		/// Same replace-by-filter pattern, for the M620 children.
		/// </summary>
		public void LoadListM620()
		{
			M620List = DBTaxOne.GetAll<PisCofinsM620>(new KeyValuePair<string, object>(PisCofinsM620.FieldsName.PisCofinsM610Id, Id));
		}

		/// <summary>
		/// Same replace-by-filter pattern, for the M630 children.
		/// </summary>
		public void LoadListM630()
		{
			M630List = DBTaxOne.GetAll<PisCofinsM630>(new KeyValuePair<string, object>(PisCofinsM630.FieldsName.PisCofinsM610Id, Id));
		}

		/// <summary>
		/// Once a select has run, fetches all four child lists using Id as the filter. Each
		/// selected row therefore makes four GetAll calls.
		/// </summary>
		private void PisCofinsM610_OnAfterSelect(object sender, TableAdapterEventArgs e)
		{
			LoadListM611();
			LoadListM615();
			LoadListM620();
			LoadListM630();
		}

		/// <summary>
		/// Reloads only the M615, M620 and M630 lists. M611List keeps whatever it already holds,
		/// whether that was loaded, filled by the caller or left empty.
		/// </summary>
		public void LoadValores()
		{
			LoadListM615();
			LoadListM620();
			LoadListM630();
		}

		/// <summary>
		/// Runs after the row is removed. It flags every line of each list as Removed and passes
		/// the list to SaveLines, in the order M615, M620, M611, M630, which differs from the save
		/// order. Only lines currently in the lists are sent. A row that was never selected or
		/// loaded has empty lists unless the caller filled them, so no child lines go out.
		/// </summary>
		private void PisCofinsM610_OnAfterRemove(object sender, TableAdapterEventArgs e)
		{
			// The state is set before SaveLines so that the lines reach it already flagged as
			// removed.
			M615List.SetState(eState.Removed);
			SaveLines(M615List);

			M620List.SetState(eState.Removed);
			SaveLines(M620List);

			M611List.SetState(eState.Removed);
			SaveLines(M611List);

			M630List.SetState(eState.Removed);
			SaveLines(M630List);
		}






		/// <summary>
		/// Chains to this() first, so the empty lists exist and the handlers are attached before
		/// CopyBy runs.
		/// </summary>
		public PisCofinsM610(PisCofinsM610 pPisCofinsM610) : this()
		{
			this.CopyBy(pPisCofinsM610);
		}

		#region Properts
		/// <summary>
		/// Each property writes straight into its TableAdapterField and reads back through a typed
		/// getter such as GetInt32, GetDateTime or GetDecimal. No separate copy of the value is
		/// kept on the object.
		/// </summary>
		public int Id {set{ m_Id.Value = value; }get{ return m_Id.GetInt32(); } }
        public int EntidadeId { set { m_EntidadeId.Value = value; }get{ return m_EntidadeId.GetInt32(); } }
        public DateTime DocDate { set{ m_DocDate.Value = value; }get{ return m_DocDate.GetDateTime(); } }
        public int PisCofinsM600Id { set { m_PisCofinsM600Id.Value = value; }get{ return m_PisCofinsM600Id.GetInt32(); } }
        public int CodigoContribSocial { set{ m_CodigoContribSocial.Value = value; }get{ return m_CodigoContribSocial.GetInt32(); } }
        /// <summary>
        /// A second view of CodigoContribSocial. The setter converts the enum with To&lt;int&gt;()
        /// and stores it there, and the getter casts the stored int back. An int with no matching
        /// member still casts without error and comes back as an unnamed enum value.
        /// </summary>
        public ContribuicaoSocialApuradaEnum ContribuicaoSocialApuradaEnum { set { CodigoContribSocial = value.To<int>(); }get{ return (ContribuicaoSocialApuradaEnum)CodigoContribSocial; } }
        public decimal ValorReceitaBruta { set{ m_ValorReceitaBruta.Value = value; }get{ return m_ValorReceitaBruta.GetDecimal(); } }
        public decimal ValorBaseCalculoContribuicao { set{ m_ValorBaseCalculoContribuicao.Value = value; }get{ return m_ValorBaseCalculoContribuicao.GetDecimal(); } }
        public decimal ValorAjusteAcrescimoBaseContribuicao { set{ m_ValorAjusteAcrescimoBaseContribuicao.Value = value; }get{ return m_ValorAjusteAcrescimoBaseContribuicao.GetDecimal(); } }
        public decimal ValorAjusteReducaoBaseContribuicao { set{ m_ValorAjusteReducaoBaseContribuicao.Value = value; }get{ return m_ValorAjusteReducaoBaseContribuicao.GetDecimal(); } }
        public decimal ValorBaseCalculoContribuicaoAjustada { set{ m_ValorBaseCalculoContribuicaoAjustada.Value = value; }get{ return m_ValorBaseCalculoContribuicaoAjustada.GetDecimal(); } }
        public decimal AliqCofins { set{ m_AliqCofins.Value = value; }get{ return m_AliqCofins.GetDecimal(); } }
        public decimal BaseCofinsQuantidade { set{ m_BaseCofinsQuantidade.Value = value; }get{ return m_BaseCofinsQuantidade.GetDecimal(); } }
        public decimal AliqCofinsQuantidade { set{ m_AliqCofinsQuantidade.Value = value; }get{ return m_AliqCofinsQuantidade.GetDecimal(); } }
        public decimal ValorTotalContribuicao { set{ m_ValorTotalContribuicao.Value = value; }get{ return m_ValorTotalContribuicao.GetDecimal(); } }
        public decimal ValorAjusteAcrescimo { set{ m_ValorAjusteAcrescimo.Value = value; }get{ return m_ValorAjusteAcrescimo.GetDecimal(); } }
        public decimal ValorAjusteReducao { set{ m_ValorAjusteReducao.Value = value; }get{ return m_ValorAjusteReducao.GetDecimal(); } }
        public decimal ValorContribDiferirPeriodo { set{ m_ValorContribDiferirPeriodo.Value = value; }get{ return m_ValorContribDiferirPeriodo.GetDecimal(); } }
        public decimal ValorContribDiferirPeriodoAnterior { set{ m_ValorContribDiferirPeriodoAnterior.Value = value; }get{ return m_ValorContribDiferirPeriodoAnterior.GetDecimal(); } }
        public decimal ValorTotalContribPeriodo { set{ m_ValorTotalContribPeriodo.Value = value; }get{ return m_ValorTotalContribPeriodo.GetDecimal(); } }

		/// <summary>
		/// Child lines keyed by this row's Id. The setters are public, so callers can swap a list;
		/// whichever list is assigned when a save or remove runs is the one the handlers process.
		/// </summary>
		public List<PisCofinsM611> M611List { get; set; }
		public List<PisCofinsM615> M615List { get; set; }
		public List<PisCofinsM620> M620List { get; set; }
		public List<PisCofinsM630> M630List { get; set; }
		#endregion
	}

}
