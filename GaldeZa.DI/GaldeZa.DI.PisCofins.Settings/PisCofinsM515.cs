/*
 * Maps one row of the PisCofinsM515 table, the child record that PisCofinsM510 loads, stamps and
 * saves through its RegistrosM515 list. PisCofinsM510Id holds the parent's Id. The parent sets it
 * in its after-add and after-update handlers and queries by it in CarregarRegistros515. Columns
 * are TableAdapterFields read through typed getters and written through Value. DescricaoAjuste
 * applies the same length check in its setter as the parent's does. This class attaches no event
 * handlers of its own.
 */
using System;
using Obberel.DI;
using System.Text;


namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM515 : TableAdapter
	{
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM515";
		}

		/// <summary>
		/// PisCofinsM510 builds its child query from the PisCofinsM510Id constant here. Renaming
		/// that column means changing only this value.
		/// </summary>
		public struct FieldsName
		{
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM510Id = "PisCofinsM510Id";
            public static readonly string DetalhamentoValorCredito = "DetalhamentoValorCredito";
            public static readonly string CST = "CST";
            public static readonly string DetalhamentoBaseCalculo = "DetalhamentoBaseCalculo";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string DataOperacaoAjuste = "DataOperacaoAjuste";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
		}

		public struct FieldsDescription
		{
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM510Id = "Nº RegistroM510";
            public static readonly string DetalhamentoValorCredito = "Detalhamento Valor Crédito";
            public static readonly string CST = "CST";
            public static readonly string DetalhamentoBaseCalculo = "Detalhamento Base Cálculo";
            public static readonly string Aliquota = "Alíquota";
            public static readonly string DataOperacaoAjuste = "Data Operação Ajuste";
            public static readonly string DescricaoAjuste = "Descrição Ajuste";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string InformacaoComplementar = "Informação Complementar";
		}
		#region Attributs

		/// <summary>
		/// Same Id declaration as the other tables, with 11, 0, true, true.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// This value must equal the parent's Id for the row to be found by
		/// PisCofinsM510.CarregarRegistros515 and deleted along with the parent.
		/// </summary>
		private TableAdapterField _PisCofinsM510Id = new TableAdapterField(FieldsName.PisCofinsM510Id, FieldsDescription.PisCofinsM510Id, System.Data.DbType.Int32);
        private TableAdapterField _DetalhamentoValorCredito = new TableAdapterField(FieldsName.DetalhamentoValorCredito, FieldsDescription.DetalhamentoValorCredito, System.Data.DbType.Decimal);
        /// <summary>
        /// CST is a 5-character text column. DetalhamentoValorCredito, DetalhamentoBaseCalculo and
        /// Aliquota are decimals.
        /// </summary>
        private TableAdapterField _CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 5);
        private TableAdapterField _DetalhamentoBaseCalculo = new TableAdapterField(FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo, System.Data.DbType.Decimal);
        private TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, System.Data.DbType.Decimal);
        private TableAdapterField _DataOperacaoAjuste = new TableAdapterField(FieldsName.DataOperacaoAjuste, FieldsDescription.DataOperacaoAjuste, System.Data.DbType.DateTime);
        /// <summary>
        /// Declared with length 200, the same bound that the DescricaoAjuste setter checks.
        /// </summary>
        private TableAdapterField _DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 100);
        private TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 200);

		#endregion
		#region Constructors
		
		/// <summary>
		/// Sets no defaults and attaches no handlers. A new instance keeps whatever its fields
		/// start with until a caller or CopyBy fills them.
		/// </summary>
		public PisCofinsM515():base(Definition.TableName, false)
		{
		}
		
		/// <summary>
		/// Chains to the default constructor before CopyBy copies the source's values.
		/// </summary>
		public PisCofinsM515(PisCofinsM515 pisCofinsM515): this()
		{
            this.CopyBy(pisCofinsM515);
		}
		#endregion 
		#region Properties
		public int Id
		{	
			get{ return this._Id.GetInt32();}
			set{ this._Id.Value = value;}
		}

		public int PisCofinsM510Id
		{	
			get{ return this._PisCofinsM510Id.GetInt32();}
			set{ this._PisCofinsM510Id.Value = value;}
		}

        public decimal DetalhamentoValorCredito
		{	
			get{ return this._DetalhamentoValorCredito.GetDecimal();}
			set{ this._DetalhamentoValorCredito.Value = value;}
		}

        public string CST
		{	
			get{ return this._CST.GetString();}
			set{ this._CST.Value = value;}
		}

        public decimal DetalhamentoBaseCalculo
		{	
			get{ return this._DetalhamentoBaseCalculo.GetDecimal();}
			set{ this._DetalhamentoBaseCalculo.Value = value;}
		}

        public decimal Aliquota
		{	
			get{ return this._Aliquota.GetDecimal();}
			set{ this._Aliquota.Value = value;}
		}

        public DateTime DataOperacaoAjuste
		{	
			get{ return this._DataOperacaoAjuste.GetDateTime();}
			set{ this._DataOperacaoAjuste.Value = value;}
		}

        public string DescricaoAjuste
		{	
			get{ return this._DescricaoAjuste.GetString();}
			set
            {
                // Same rule as PisCofinsM510.DescricaoAjuste. A null value throws when Length is
                // read, and anything over 200 characters keeps only its first 199. For example, a
                // 250-character text is stored as 199 characters, while a 200-character text is
                // stored whole.
                if (value.Length > 200)
                {
                    this._DescricaoAjuste.Value = value.Substring(0,199);
                }
                else
                {
                    this._DescricaoAjuste.Value = value;
                }
            }
		}

        /// <summary>
        /// ContaContabil and InformacaoComplementar are declared with lengths 100 and 200. Unlike
        /// DescricaoAjuste, their setters assign the value without a length check.
        /// </summary>
        public string ContaContabil
		{	
			get{ return this._ContaContabil.GetString();}
			set{ this._ContaContabil.Value = value;}
		}

        public string InformacaoComplementar
		{	
			get{ return this._InformacaoComplementar.GetString();}
			set{ this._InformacaoComplementar.Value = value;}
		}        
        #endregion
    }
}
