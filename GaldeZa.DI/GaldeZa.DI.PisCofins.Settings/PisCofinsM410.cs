/*
 * Describes one row of the PisCofinsM410 table as a TableAdapter. Each column is a
 * TableAdapterField built from a name in FieldsName, a label in FieldsDescription and either a
 * DbType or, for text columns, a length. The typed properties read through the field's typed
 * getters and write by assigning Value, so the row's state lives in those fields. PisCofinsM400Id
 * holds an integer labelled as the M400 record number.
 */
using System;
using Obberel.DI;
using System.Text;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM410 : TableAdapter
	{
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM410";
		}

		/// <summary>
		/// Column names used to build the fields below. Other code can use these constants instead
		/// of literal strings, as PisCofinsM510 does with PisCofinsM515.FieldsName when it queries.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string PisCofinsM400Id = "PisCofinsM400Id";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string ValorReceita = "ValorReceita";
            public static readonly string CodigoContaAnalitica = "CodigoContaAnalitica";
            public static readonly string DescricaoComplNaturezaReceita = "DescricaoComplNaturezaReceita";
		}

		/// <summary>
		/// Display labels paired with each column name. Every TableAdapterField takes one of these
		/// as its second argument.
		/// </summary>
		public struct FieldsDescription
		{
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM400Id = "Nº RegistroM400";
            public static readonly string NaturezaReceita = "Natureza Receita";
            public static readonly string ValorReceita = "Valor Receita";
            public static readonly string CodigoContaAnalitica = "Código Conta Analítica";
            public static readonly string DescricaoComplNaturezaReceita = "Descrição Compl. Natureza Receita"; 
		}
		#region Attributs

		/// <summary>
		/// Only Id passes the extra arguments 11, 0, true, true. The other fields use the shorter
		/// constructors, with either a DbType or a single length for text.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField _PisCofinsM400Id = new TableAdapterField(FieldsName.PisCofinsM400Id, FieldsDescription.PisCofinsM400Id, System.Data.DbType.Int32);
        /// <summary>
        /// Text fields pass a length instead of a DbType: 10 here, and 80 and 300 for the two
        /// fields below.
        /// </summary>
        private TableAdapterField _NaturezaReceita = new TableAdapterField(FieldsName.NaturezaReceita, FieldsDescription.NaturezaReceita, 10);
        private TableAdapterField _ValorReceita = new TableAdapterField(FieldsName.ValorReceita, FieldsDescription.ValorReceita, System.Data.DbType.Decimal);
        private TableAdapterField _CodigoContaAnalitica = new TableAdapterField(FieldsName.CodigoContaAnalitica, FieldsDescription.CodigoContaAnalitica, 80);
        private TableAdapterField _DescricaoComplNaturezaReceita = new TableAdapterField(FieldsName.DescricaoComplNaturezaReceita, FieldsDescription.DescricaoComplNaturezaReceita, 300);

		#endregion
		#region Constructors
		
		/// <summary>
		/// Passes the table name from Definition to the base. Unlike PisCofinsM505 and
		/// PisCofinsM510, it attaches no event handlers.
		/// </summary>
		public PisCofinsM410():base(Definition.TableName, false)
		{
		}
		
		/// <summary>
		/// Chains to the default constructor, so the table name is set before CopyBy fills values
		/// from the source.
		/// </summary>
		public PisCofinsM410(PisCofinsM410 pisCofinsM410): this()
		{
            this.CopyBy(pisCofinsM410);
		}
		#endregion 
		#region Properties
		public int Id
		{	
			get{ return this._Id.GetInt32();}
			set{ this._Id.Value = value;}
		}

		public int PisCofinsM400Id
		{	
			get{ return this._PisCofinsM400Id.GetInt32();}
			set{ this._PisCofinsM400Id.Value = value;}
		}

        public string NaturezaReceita
		{	
			get{ return this._NaturezaReceita.GetString();}
			set{ this._NaturezaReceita.Value = value;}
		}

        public decimal ValorReceita
		{	
			get{ return this._ValorReceita.GetDecimal();}
			set{ this._ValorReceita.Value = value;}
		}

        public string CodigoContaAnalitica
		{	
			get{ return this._CodigoContaAnalitica.GetString();}
			set{ this._CodigoContaAnalitica.Value = value;}
		}

        public string DescricaoComplNaturezaReceita
		{	
			get{ return this._DescricaoComplNaturezaReceita.GetString();}
			set{ this._DescricaoComplNaturezaReceita.Value = value;}
		}
        #endregion
    }
}
