/*
 * Maps one row of the PisCofinsM505 table onto a TableAdapter, with one TableAdapterField per
 * column. Typed properties read through the field getters and write through Value. The default
 * constructor sets CodigoBaseCalculoCredito to "00" and subscribes to OnBeforeAdd, so
 * ValidarCampos can cut DescricaoCredito down to the field's Size before each add. The copy
 * constructor chains to the default one, so the default value and the subscription are in place
 * before CopyBy runs. The six rate and base values at the end are plain auto-properties and are
 * not declared as TableAdapterFields.
 */
using System;
using Obberel.DI;
using System.Text;


namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM505 : TableAdapter
    {
        /// <summary>
        /// Table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM505";
        }

        /// <summary>
        /// EntidadeId and DocDate appear in this table but not in PisCofinsM410, PisCofinsM510 or
        /// PisCofinsM515.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string PisCofinsM500Id = "PisCofinsM500Id";
            public static readonly string CodigoBaseCalculoCredito = "CodigoBaseCalculoCredito";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string ValorTotalBaseCalculo = "ValorTotalBaseCalculo";
            public static readonly string ParcelaValorTotalBaseCalculo = "ParcelaValorTotalBaseCalculo";
            public static readonly string ValorTotalBaseCalculoCredito = "ValorTotalBaseCalculoCredito";
            public static readonly string ValorBaseCalculoCredito = "ValorBaseCalculoCredito";
            public static readonly string QuantidadeTotalBaseCalculoCredito = "QuantidadeTotalBaseCalculoCredito";
            public static readonly string ParcelaBaseCalculoCreditoQuantidade = "ParcelaBaseCalculoCreditoQuantidade";
            public static readonly string DescricaoCredito = "DescricaoCredito";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string PisCofinsM500Id = "PisCofinsM500Id";
            public static readonly string CodigoBaseCalculoCredito = "Codigo Base Calculo Credito";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string ValorTotalBaseCalculo = "Valor Total Base Calculo";
            public static readonly string ParcelaValorTotalBaseCalculo = "Parcela Valor Total BaseCalculo";
            public static readonly string ValorTotalBaseCalculoCredito = "Valor Total Base Calculo Credito";
            public static readonly string ValorBaseCalculoCredito = "Valor Base Calculo Credito";
            public static readonly string QuantidadeTotalBaseCalculoCredito = "Quantidade Total Base Calculo Credito";
            public static readonly string ParcelaBaseCalculoCreditoQuantidade = "Parcela Base Calculo Credito Quantidade";
            public static readonly string DescricaoCredito = "Descricao Credito";
        }
        #region Attributs

        /// <summary>
        /// As in the other tables, only Id uses the longer constructor with 11, 0, true, true.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField _PisCofinsM500Id = new TableAdapterField(FieldsName.PisCofinsM500Id, FieldsDescription.PisCofinsM500Id, System.Data.DbType.Int32);
        /// <summary>
        /// CodigoBaseCalculoCredito and CstCofins are 12-character text columns. The first takes
        /// its "00" default from the constructor.
        /// </summary>
        private TableAdapterField _CodigoBaseCalculoCredito = new TableAdapterField(FieldsName.CodigoBaseCalculoCredito, FieldsDescription.CodigoBaseCalculoCredito, 12);
        private TableAdapterField _CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 12);
        /// <summary>
        /// The six columns from here on are decimals. Each is read with GetDecimal and stored by
        /// assigning Value.
        /// </summary>
        private TableAdapterField _ValorTotalBaseCalculo = new TableAdapterField(FieldsName.ValorTotalBaseCalculo, FieldsDescription.ValorTotalBaseCalculo, System.Data.DbType.Decimal);
        private TableAdapterField _ParcelaValorTotalBaseCalculo = new TableAdapterField(FieldsName.ParcelaValorTotalBaseCalculo, FieldsDescription.ParcelaValorTotalBaseCalculo, System.Data.DbType.Decimal);
        private TableAdapterField _ValorTotalBaseCalculoCredito = new TableAdapterField(FieldsName.ValorTotalBaseCalculoCredito, FieldsDescription.ValorTotalBaseCalculoCredito, System.Data.DbType.Decimal);
        private TableAdapterField _ValorBaseCalculoCredito = new TableAdapterField(FieldsName.ValorBaseCalculoCredito, FieldsDescription.ValorBaseCalculoCredito, System.Data.DbType.Decimal);
        private TableAdapterField _QuantidadeTotalBaseCalculoCredito = new TableAdapterField(FieldsName.QuantidadeTotalBaseCalculoCredito, FieldsDescription.QuantidadeTotalBaseCalculoCredito, System.Data.DbType.Decimal);
        private TableAdapterField _ParcelaBaseCalculoCreditoQuantidade = new TableAdapterField(FieldsName.ParcelaBaseCalculoCreditoQuantidade, FieldsDescription.ParcelaBaseCalculoCreditoQuantidade, System.Data.DbType.Decimal);
        /// <summary>
        /// DescricaoCredito is the only column here with a trim step. ValidarCampos compares its
        /// value against this field's Size before each add.
        /// </summary>
        private TableAdapterField _DescricaoCredito = new TableAdapterField(FieldsName.DescricaoCredito, FieldsDescription.DescricaoCredito, 60);

        #endregion
        #region Constructors

        public PisCofinsM505() : base(Definition.TableName, false)
        {
            // This default is set before any caller assigns values. An instance made with the copy
            // constructor also receives it first, and CopyBy then runs on top of it.
            CodigoBaseCalculoCredito = "00";
            // The handler is attached once per instance, so every PisCofinsM505 built through
            // either constructor runs validation before an add. Without this line, an over-long
            // DescricaoCredito would reach the add unchanged.
            this.OnBeforeAdd += new TableAdapterEventHandler(OnBeforeAddPisCofinsM505);
        }

        public PisCofinsM505(PisCofinsM505 ppisCofinsM505) 
            : this()
        {
            // Runs after this(), so whatever CopyBy sets comes after the "00" default, and the
            // OnBeforeAdd subscription is already in place.
            this.CopyBy(ppisCofinsM505);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ignores its sender and arguments and only calls ValidarCampos. Because only OnBeforeAdd
        /// is subscribed, this trimming happens on add and not on update.
        /// </summary>
        private void OnBeforeAddPisCofinsM505(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        private void ValidarCampos()
        {

            // Reads the text through the property, which means through GetString. For example, if
            // Size is 60, a 75-character description is replaced by its first 60 characters. A
            // description of 60 characters or fewer is left as is.
            if (this.DescricaoCredito.Length > this._DescricaoCredito.Size)
            {
                this.DescricaoCredito = this.DescricaoCredito.Substring(0, this._DescricaoCredito.Size);
            }
        }
        #endregion

    	#region Properties
		public int Id
		{	
			get{ return this._Id.GetInt32();}
			set{ this._Id.Value = value;}
		}

		public int EntidadeId
		{	
			get{ return this._EntidadeId.GetInt32();}
			set{ this._EntidadeId.Value = value;}
		}

        /// <summary>
        /// Stored as a DateTime column and read back with GetDateTime.
        /// </summary>
        public System.DateTime DocDate
		{	
			get{ return this._DocDate.GetDateTime();}
			set{ this._DocDate.Value = value;}
		}

        public int PisCofinsM500Id
		{	
			get{ return this._PisCofinsM500Id.GetInt32();}
			set{ this._PisCofinsM500Id.Value = value;}
		}

        public string CodigoBaseCalculoCredito
		{	
			get{ return this._CodigoBaseCalculoCredito.GetString();}
			set{ this._CodigoBaseCalculoCredito.Value = value;}
		}

        public string CstCofins
		{	
			get{ return this._CstCofins.GetString();}
			set{ this._CstCofins.Value = value;}
		}

        public decimal ValorTotalBaseCalculo
		{	
			get{ return this._ValorTotalBaseCalculo.GetDecimal();}
			set{ this._ValorTotalBaseCalculo.Value = value;}
		}

        public decimal ParcelaValorTotalBaseCalculo
		{	
			get{ return this._ParcelaValorTotalBaseCalculo.GetDecimal();}
			set{ this._ParcelaValorTotalBaseCalculo.Value = value;}
		}

        public decimal ValorTotalBaseCalculoCredito
		{	
			get{ return this._ValorTotalBaseCalculoCredito.GetDecimal();}
			set{ this._ValorTotalBaseCalculoCredito.Value = value;}
		}

        public decimal ValorBaseCalculoCredito
		{	
			get{ return this._ValorBaseCalculoCredito.GetDecimal();}
			set{ this._ValorBaseCalculoCredito.Value = value;}
		}

        public decimal QuantidadeTotalBaseCalculoCredito
		{	
			get{ return this._QuantidadeTotalBaseCalculoCredito.GetDecimal();}
			set{ this._QuantidadeTotalBaseCalculoCredito.Value = value;}
		}

        public decimal ParcelaBaseCalculoCreditoQuantidade
		{	
			get{ return this._ParcelaBaseCalculoCreditoQuantidade.GetDecimal();}
			set{ this._ParcelaBaseCalculoCreditoQuantidade.Value = value;}
		}

        public string DescricaoCredito
		{	
			get{ return this._DescricaoCredito.GetString();}
			set{ this._DescricaoCredito.Value = value;}
		}

        /// <summary>
        /// These six auto-properties keep their values in ordinary backing storage rather than in a
        /// TableAdapterField. Setting them changes none of the columns declared above.
        /// </summary>
        public decimal AliqPis { get; set; }
        public decimal AliqCofins { get; set; }
        public decimal AliqPisQuant { get; set; }
        public decimal AliqCofinsQuant { get; set; }
        public int TipoCredito { get; set; }
        public decimal BaseCalculoCOFINS { get; set; }
        #endregion
    }
}
