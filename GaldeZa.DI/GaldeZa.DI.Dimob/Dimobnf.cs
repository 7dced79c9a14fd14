/*
 * Maps one row of the @DIMOBNF table onto typed DIMOB sale properties, and is also the object the
 * repository builds in memory from each DimobCustomizado row. Properties backed by a column work
 * through readonly TableAdapterField objects: the getter calls the field's typed getter and the
 * setter assigns its Value. Most column names carry a U_ prefix. DataEntradaSaida, ValorIr,
 * ValorIRRF and Serial have names without it and are plain auto-properties with no field.
 */
namespace GaldeZa.DI.Dimob
{
	using System;
	using System.Data;
	using Obberel.DI;
	
	/// <summary>
	/// Represents the Dimobnf business entity.
	/// </summary>
	public class Dimobnf : Obberel.DI.TableAdapter
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Dimobnf() : base(Definition.TableName, false)
		{
		}
		
		/// <summary>
		/// Names of the Dimobnf fields.
		/// </summary>
		public struct FieldsName
		{
			/// <summary>
			/// Column names differ from DimobCustomizado's: most add the U_ prefix, but
			/// DataEntradaSaida, ValorIr, ValorIRRF and Serial do not, so a rename in one class
			/// does not carry over to the other unchanged.
			/// </summary>
			public static readonly string ChaveNF = "U_ChaveNF";
			public static readonly string TipoRegistro = "U_TipoRegistro";
			public static readonly string CNPJDeclarante = "U_CNPJDeclarante";
			public static readonly string Ano = "U_Ano";
			public static readonly string SeqVenda = "U_SeqVenda";
			public static readonly string CNPJComprador = "U_CNPJComprador";
			public static readonly string NomeComprador = "U_NomeComprador";
			public static readonly string CNPJVendedor = "U_CNPJVendedor";
			public static readonly string NomeVendedor = "U_NomeVendedor";
			public static readonly string NumeroContrato = "U_NumeroContrato";
			public static readonly string DataContrato = "U_DataContrato";
			public static readonly string DataEntradaSaida = "DataEntradaSaida";
			public static readonly string ValorVenda = "U_ValorVenda";
			public static readonly string ValorComissao = "U_ValorComissao";
			public static readonly string TipoImovel = "U_TipoImovel";
			public static readonly string EndImovel = "U_EndImovel";
			public static readonly string CEPImovel = "U_CEPImovel";
			public static readonly string MunicipioImovel = "U_MunicipioImovel";
			public static readonly string EstadoImovel = "U_EstadoImovel";
			public static readonly string ValorIr = "ValorIr";
			public static readonly string ValorIRRF = "ValorIRRF";
			public static readonly string Serial = "Serial";
		}
		
		/// <summary>
		/// Field sizes and types match DimobCustomizado one for one, so values copied by the
		/// repository's converter keep the same limits; text columns take a number, and the others
		/// take a DbType.
		/// </summary>
		private readonly Obberel.DI.TableAdapterField m_ChaveNF = new Obberel.DI.TableAdapterField(FieldsName.ChaveNF, null, 14);
		
		/// <summary>
		/// Three characters, as long as the R01 to R04 codes in ConstantesDaDimob.
		/// </summary>
		private readonly Obberel.DI.TableAdapterField m_TipoRegistro = new Obberel.DI.TableAdapterField(FieldsName.TipoRegistro, null, 3);
		
		/// <summary>
		/// Fourteen characters hold a CNPJ written as digits only; the punctuated form is 18
		/// characters long.
		/// </summary>
		private readonly Obberel.DI.TableAdapterField m_CNPJDeclarante = new Obberel.DI.TableAdapterField(FieldsName.CNPJDeclarante, null, 14);
		
		private readonly Obberel.DI.TableAdapterField m_Ano = new Obberel.DI.TableAdapterField(FieldsName.Ano, null, 4);
		
		private readonly Obberel.DI.TableAdapterField m_SeqVenda = new Obberel.DI.TableAdapterField(FieldsName.SeqVenda, null, System.Data.DbType.Int32);
		
		private readonly Obberel.DI.TableAdapterField m_CNPJComprador = new Obberel.DI.TableAdapterField(FieldsName.CNPJComprador, null, 14);
		
		private readonly Obberel.DI.TableAdapterField m_NomeComprador = new Obberel.DI.TableAdapterField(FieldsName.NomeComprador, null, 60);
		
		private readonly Obberel.DI.TableAdapterField m_CNPJVendedor = new Obberel.DI.TableAdapterField(FieldsName.CNPJVendedor, null, 14);
		
		private readonly Obberel.DI.TableAdapterField m_NomeVendedor = new Obberel.DI.TableAdapterField(FieldsName.NomeVendedor, null, 60);
		
		private readonly Obberel.DI.TableAdapterField m_NumeroContrato = new Obberel.DI.TableAdapterField(FieldsName.NumeroContrato, null, 6);
		
		private readonly Obberel.DI.TableAdapterField m_DataContrato = new Obberel.DI.TableAdapterField(FieldsName.DataContrato, null, System.Data.DbType.DateTime);
		
		private readonly Obberel.DI.TableAdapterField m_ValorVenda = new Obberel.DI.TableAdapterField(FieldsName.ValorVenda, null, System.Data.DbType.Decimal);
		
		private readonly Obberel.DI.TableAdapterField m_ValorComissao = new Obberel.DI.TableAdapterField(FieldsName.ValorComissao, null, System.Data.DbType.Decimal);
		
		private readonly Obberel.DI.TableAdapterField m_TipoImovel = new Obberel.DI.TableAdapterField(FieldsName.TipoImovel, null, 1);
		
		private readonly Obberel.DI.TableAdapterField m_EndImovel = new Obberel.DI.TableAdapterField(FieldsName.EndImovel, null, 60);
		
		private readonly Obberel.DI.TableAdapterField m_CEPImovel = new Obberel.DI.TableAdapterField(FieldsName.CEPImovel, null, 60);
		
		private readonly Obberel.DI.TableAdapterField m_MunicipioImovel = new Obberel.DI.TableAdapterField(FieldsName.MunicipioImovel, null, 8);
		
		/// <summary>
		/// EstadoImovel is the last column with a TableAdapterField; the auto-properties declared
		/// after the column properties are not carried by any field.
		/// </summary>
		private readonly Obberel.DI.TableAdapterField m_EstadoImovel = new Obberel.DI.TableAdapterField(FieldsName.EstadoImovel, null, 2);
		
		/// <summary>
		/// The getter reads through the field's GetString and the setter assigns the field's Value;
		/// each column property below repeats this with GetInt32, GetDateTime or GetDecimal to
		/// match its declared type.
		/// </summary>
		public string ChaveNF
		{
			get
			{
				return this.m_ChaveNF.GetString();
			}
			set
			{
				this.m_ChaveNF.Value = value;
			}
		}
		
		public string TipoRegistro
		{
			get
			{
				return this.m_TipoRegistro.GetString();
			}
			set
			{
				this.m_TipoRegistro.Value = value;
			}
		}
		
		public string CNPJDeclarante
		{
			get
			{
				return this.m_CNPJDeclarante.GetString();
			}
			set
			{
				this.m_CNPJDeclarante.Value = value;
			}
		}
		
		public string Ano
		{
			get
			{
				return this.m_Ano.GetString();
			}
			set
			{
				this.m_Ano.Value = value;
			}
		}
		
		/// <summary>
		/// TableAdapterField, not this class, decides what GetInt32, GetDateTime and GetDecimal
		/// return for a null column.
		/// </summary>
		public int SeqVenda
		{
			get
			{
				return this.m_SeqVenda.GetInt32();
			}
			set
			{
				this.m_SeqVenda.Value = value;
			}
		}
		
		public string CNPJComprador
		{
			get
			{
				return this.m_CNPJComprador.GetString();
			}
			set
			{
				this.m_CNPJComprador.Value = value;
			}
		}
		
		public string NomeComprador
		{
			get
			{
				return this.m_NomeComprador.GetString();
			}
			set
			{
				this.m_NomeComprador.Value = value;
			}
		}
		
		public string CNPJVendedor
		{
			get
			{
				return this.m_CNPJVendedor.GetString();
			}
			set
			{
				this.m_CNPJVendedor.Value = value;
			}
		}
		
		public string NomeVendedor
		{
			get
			{
				return this.m_NomeVendedor.GetString();
			}
			set
			{
				this.m_NomeVendedor.Value = value;
			}
		}
		
		public string NumeroContrato
		{
			get
			{
				return this.m_NumeroContrato.GetString();
			}
			set
			{
				this.m_NumeroContrato.Value = value;
			}
		}
		
		public System.DateTime DataContrato
		{
			get
			{
				return this.m_DataContrato.GetDateTime();
			}
			set
			{
				this.m_DataContrato.Value = value;
			}
		}
		
		public decimal ValorVenda
		{
			get
			{
				return this.m_ValorVenda.GetDecimal();
			}
			set
			{
				this.m_ValorVenda.Value = value;
			}
		}
		
		public decimal ValorComissao
		{
			get
			{
				return this.m_ValorComissao.GetDecimal();
			}
			set
			{
				this.m_ValorComissao.Value = value;
			}
		}
		
		public string TipoImovel
		{
			get
			{
				return this.m_TipoImovel.GetString();
			}
			set
			{
				this.m_TipoImovel.Value = value;
			}
		}
		
		public string EndImovel
		{
			get
			{
				return this.m_EndImovel.GetString();
			}
			set
			{
				this.m_EndImovel.Value = value;
			}
		}
		
		public string CEPImovel
		{
			get
			{
				return this.m_CEPImovel.GetString();
			}
			set
			{
				this.m_CEPImovel.Value = value;
			}
		}
		
		public string MunicipioImovel
		{
			get
			{
				return this.m_MunicipioImovel.GetString();
			}
			set
			{
				this.m_MunicipioImovel.Value = value;
			}
		}
		
		public string EstadoImovel
		{
			get
			{
				return this.m_EstadoImovel.GetString();
			}
			set
			{
				this.m_EstadoImovel.Value = value;
			}
		}
		
		/// <summary>
		/// These four keep their values in auto-property storage; FieldsName still names columns
		/// for them, but no TableAdapterField links them, so the field getters and Value setters
		/// never read or write them.
		/// </summary>
		public System.DateTime DataEntradaSaida { get; set; }
		
		public decimal ValorIr { get; set; }
		
		public decimal ValorIRRF { get; set; }
		
		/// <summary>
		/// Serial is an auto-property here but backed by a column in DimobCustomizado; the
		/// converter copies it across by value.
		/// </summary>
		public int Serial { get; set; }
		
		/// <summary>
		/// Overrides Create without calling base.Create, so calling it on a Dimobnf runs none of
		/// the base class's Create logic.
		/// </summary>
		public override void Create()
		{
		}
		
		/// <summary>
		/// Information about the Dimobnf.
		/// </summary>
		public struct Definition
		{
			/// <summary>
			/// The @ is part of the table name string passed to the base constructor.
			/// </summary>
			public static readonly string TableName = "@DIMOBNF";
		}
	}
}
