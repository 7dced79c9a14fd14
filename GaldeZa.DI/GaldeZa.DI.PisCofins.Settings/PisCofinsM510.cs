/*
 * Maps one row of the PisCofinsM510 table and holds a list of PisCofinsM515 child rows, which
 * point back to it through PisCofinsM510Id. The constructor starts the list empty and hooks three
 * events. After an add or an update, every child in the list is stamped with this row's Id and the
 * list is saved with SaveLines. After a remove, the children stored under this Id are loaded with
 * CarregarRegistros515, marked Deleted and saved, so they go along with the parent.
 * DescricaoAjuste is length-checked in its setter.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using System.Text;


namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM510 : TableAdapter
	{
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM510";
		}

		public struct FieldsName
		{
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM500Id = "PisCofinsM500Id";
            public static readonly string TipoAjusteId = "TipoAjusteId";
            public static readonly string ValorAjuste = "ValorAjuste";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoCredito = "TipoCredito";
            public static readonly string AliqCofinsM500 = "AliqCofinsM500";
		}

		public struct FieldsDescription
		{
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM500Id = "Nº RegistroM500";
            public static readonly string TipoAjusteId = "Tipo Ajuste";
            public static readonly string ValorAjuste = "Valor Ajuste";
            public static readonly string CodigoAjuste = "Código Ajuste";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DescricaoAjuste = "Descrição Ajuste";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string TipoCredito = "Tipo Crédito";
            public static readonly string AliqCofinsM500 = "Aliq. Cofins M500";
		}
		#region Attributs

		/// <summary>
		/// Only Id uses the longer constructor with 11, 0, true, true. TipoAjusteId, CodigoAjuste
		/// and NumeroDocumento are Int32 columns.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField _PisCofinsM500Id = new TableAdapterField(FieldsName.PisCofinsM500Id, FieldsDescription.PisCofinsM500Id, System.Data.DbType.Int32);
		private TableAdapterField _TipoAjusteId = new TableAdapterField(FieldsName.TipoAjusteId, FieldsDescription.TipoAjusteId, System.Data.DbType.Int32);
        private TableAdapterField _ValorAjuste = new TableAdapterField(FieldsName.ValorAjuste, FieldsDescription.ValorAjuste, System.Data.DbType.Decimal);
        private TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, System.Data.DbType.Int32);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, System.Data.DbType.Int32);
        private TableAdapterField _DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField _DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        /// <summary>
        /// TipoCredito is stored here as text of length 4. PisCofinsM505 keeps its TipoCredito as
        /// an int auto-property outside its table fields.
        /// </summary>
        private TableAdapterField _TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, 4);
        private TableAdapterField _AliqCofinsM500 = new TableAdapterField(FieldsName.AliqCofinsM500, FieldsDescription.AliqCofinsM500, System.Data.DbType.Decimal);

		#endregion
		#region Constructors
		
		public PisCofinsM510():base(Definition.TableName, false)
		{
            // Starting with an empty list lets the after-add handler iterate without a null check
            // even when no children were added. If a caller later assigns null to RegistrosM515,
            // ForEach will throw.
            RegistrosM515 = new List<PisCofinsM515>();
            this.OnAfterAdd += new TableAdapterEventHandler(PisCofinsM510_OnAfterAdd);
            // Update reuses the add handler. Saving an edited parent therefore also re-stamps and
            // re-saves every child currently in the list.
            this.OnAfterUpdate += new TableAdapterEventHandler(PisCofinsM510_OnAfterAdd);
            // Remove gets its own handler, which reloads the children before deleting them.
            this.OnAfterRemove += new TableAdapterEventHandler(PisCofinsM510_OnAfterRemove);
		}
		
		public PisCofinsM510(PisCofinsM510 pisCofinsM510): this()
		{
            // Chains to the default constructor, so the empty list and all three subscriptions
            // exist before CopyBy runs.
            this.CopyBy(pisCofinsM510);
		}
		#endregion

        #region Methods
        /// <summary>
        /// Runs after the add or update, so it uses whatever Id the row holds at that point. Each
        /// child must carry that Id before SaveLines is called; otherwise it would be saved with
        /// the PisCofinsM510Id it had before.
        /// </summary>
        private void PisCofinsM510_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            this.RegistrosM515.ForEach(m =>
                {
                    m.PisCofinsM510Id = Id;
                });
            // The whole list is passed in one call, after every child has been stamped.
            SaveLines<PisCofinsM515>(RegistrosM515);
        }

        private void PisCofinsM510_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Reloading through DBTaxOne.GetAll comes first, so the deletion covers every child
            // stored under this Id and not just those held in memory. This replaces the
            // RegistrosM515 list, so children in the old list are no longer referenced here.
            CarregarRegistros515();
            // The reloaded list is marked Deleted before it is handed to SaveLines.
            RegistrosM515.SetState(eState.Deleted);
            SaveLines<PisCofinsM515>(RegistrosM515);
        }

        /// <summary>
        /// Public, so callers can fill RegistrosM515 for an existing row. It filters by the column
        /// name taken from PisCofinsM515.FieldsName and matches on this.Id, so Id must already be
        /// set. For example, with Id 7 it asks for rows whose PisCofinsM510Id equals 7.
        /// </summary>
        public void CarregarRegistros515()
        {
            this.RegistrosM515 = DBTaxOne.GetAll<PisCofinsM515>(new KeyValuePair<string, object>(PisCofinsM515.FieldsName.PisCofinsM510Id, this.Id));
        }
        #endregion

        #region Properties
        public int Id
		{	
			get{ return this._Id.GetInt32();}
			set{ this._Id.Value = value;}
		}

		public int PisCofinsM500Id
		{	
			get{ return this._PisCofinsM500Id.GetInt32();}
			set{ this._PisCofinsM500Id.Value = value;}
		}

		public int TipoAjusteId
		{	
			get{ return this._TipoAjusteId.GetInt32();}
			set{ this._TipoAjusteId.Value = value;}
		}

        public decimal ValorAjuste
		{	
			get{ return this._ValorAjuste.GetDecimal();}
			set{ this._ValorAjuste.Value = value;}
		}

		public int CodigoAjuste
		{	
			get{ return this._CodigoAjuste.GetInt32();}
			set{ this._CodigoAjuste.Value = value;}
		}

		public int NumeroDocumento
		{	
			get{ return this._NumeroDocumento.GetInt32();}
			set{ this._NumeroDocumento.Value = value;}
		}

        public string DescricaoAjuste
		{	
			get{ return this._DescricaoAjuste.GetString();}
			set
            {
                // The value must not be null, because its Length is read first. Values longer than
                // 200 characters are cut to their first 199. Values of 200 characters or fewer are
                // stored unchanged.
                if(value.Length > 200)
                {
                    this._DescricaoAjuste.Value = value.Substring(0,199);
                } 
                else
                {
                    this._DescricaoAjuste.Value = value;
                }
                
            }
		}

        public DateTime DataReferencia
		{	
			get{ return this._DataReferencia.GetDateTime();}
			set{ this._DataReferencia.Value = value;}
		}

		public string TipoCredito
		{	
			get{ return this._TipoCredito.GetString();}
			set{ this._TipoCredito.Value = value;}
		}

        public decimal AliqCofinsM500
		{	
			get{ return this._AliqCofinsM500.GetDecimal();}
			set{ this._AliqCofinsM500.Value = value;}
		}

        /// <summary>
        /// Not a table field. The list lives on the object and reaches storage only through the
        /// event handlers above.
        /// </summary>
        public List<PisCofinsM515> RegistrosM515 { get; set; }

        #endregion
    }
}
