/*
 * Maps one row of the CorrecacaoApontamento table as a TableAdapter model. A row holds a period
 * given by DataInicial and DataFinal, a production order code, an item code and name, separate
 * positive and negative correction quantities, an Origem code, and Computador, Usuario and
 * Entidade columns. Column names and display labels sit in two static structs. Each private
 * TableAdapterField pairs one name with its label. Each public property reads or writes the value
 * held by its field through a typed accessor.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models {
	public class CorrecacaoApontamento : TableAdapter {
		#region Table Name and  Table Description
		/// <summary>
		/// Holds the table name handed to the base constructor. It is static readonly rather than
		/// const, so code in other assemblies reads the current value at run time instead of a copy
		/// fixed at compile time.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "CorrecacaoApontamento";
		}
		#endregion

		#region FieldsName 
		/// <summary>
		/// Column names, one per field below. Each field is built from these strings, so this text,
		/// not the property name, decides which column a value binds to.
		/// </summary>
		public struct FieldsName
		{
			
			public static readonly string Id = "Id";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicial = "DataInicial";
			public static readonly string DataFinal = "DataFinal";
			public static readonly string CodigoOrdemProducao = "CodigoOrdemProducao";
			public static readonly string CodigoItem = "CodigoItem";
			public static readonly string NomeItem = "NomeItem";
			public static readonly string QuantidadeCorrecaoPositiva = "QuantidadeCorrecaoPositiva";
			public static readonly string QuantidadeCorrecaoNegativa = "QuantidadeCorrecaoNegativa";
			public static readonly string Origem = "Origem";
		}
		#endregion

		#region FieldsDescription
		/// <summary>
		/// Display labels, matched to FieldsName member by member. They only feed the second
		/// argument of each field, not the column binding.
		/// </summary>
		public struct FieldsDescription
		{
			
			public static readonly string Id = "Nº";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicial = "Data Inicial";
			public static readonly string DataFinal = "Data Final";
			public static readonly string CodigoOrdemProducao = "Código Ordem Producao";
			public static readonly string CodigoItem = "Código Item";
			public static readonly string NomeItem = "Nome Item";
			public static readonly string QuantidadeCorrecaoPositiva = "Quantidade Correção Positiva";
			public static readonly string QuantidadeCorrecaoNegativa = "Quantidade Correção Negativa";
			public static readonly string Origem = "Origem";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Id is the only field here built with the longer overload: after DbType.Int32 it passes a
		/// number, a zero and two boolean flags. Every other field passes either a DbType or a
		/// single number.
		/// </summary>
		TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Text columns use the overload that takes a number instead of a DbType, and their
		/// properties read back through GetString.
		/// </summary>
		TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
		TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
		TableAdapterField _Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
		TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
		TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
		TableAdapterField _CodigoOrdemProducao = new TableAdapterField(FieldsName.CodigoOrdemProducao, FieldsDescription.CodigoOrdemProducao, 30);
		TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
		TableAdapterField _NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
		/// <summary>
		/// The positive and negative corrections are two separate Decimal columns, not one signed
		/// value, so a row can carry a figure in each.
		/// </summary>
		TableAdapterField _QuantidadeCorrecaoPositiva = new TableAdapterField(FieldsName.QuantidadeCorrecaoPositiva, FieldsDescription.QuantidadeCorrecaoPositiva, DbType.Decimal);
		TableAdapterField _QuantidadeCorrecaoNegativa = new TableAdapterField(FieldsName.QuantidadeCorrecaoNegativa, FieldsDescription.QuantidadeCorrecaoNegativa, DbType.Decimal);
		TableAdapterField _Origem = new TableAdapterField(FieldsName.Origem, FieldsDescription.Origem, DbType.Int32);

		#endregion

		#region Default Constructor
		/// <summary>
		/// Passes the table name and a false flag to TableAdapter. C# runs the field initializers
		/// above before this base call, so every field exists once construction ends.
		/// </summary>
		public CorrecacaoApontamento() : base(Definition.TableName, false) { }
		#endregion

		#region Copy Constructor
		/// <summary>
		/// Chains to the default constructor first, so the copy is set up with the same table name
		/// and fresh fields as a new model. Only then does CopyBy take the values from the given
		/// source.
		/// </summary>
		public CorrecacaoApontamento(CorrecacaoApontamento correcacaoApontamento) : this() {
			base.CopyBy(correcacaoApontamento);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Every property is a thin wrapper. The getter converts the field's stored Value with the
		/// matching typed Get method, and the setter stores the value as given. No checks happen in
		/// this class.
		/// </summary>
		public Int32 Id {
			get { return _Id.GetInt32(); }
			set { _Id.Value = value; }
		}

		public String Computador {
			get { return _Computador.GetString(); }
			set { _Computador.Value = value; }
		}

		public Int32 Usuario {
			get { return _Usuario.GetInt32(); }
			set { _Usuario.Value = value; }
		}

		public Int32 Entidade {
			get { return _Entidade.GetInt32(); }
			set { _Entidade.Value = value; }
		}

		/// <summary>
		/// DataInicial and DataFinal are stored independently, and nothing in this model compares
		/// them.
		/// </summary>
		public DateTime DataInicial {
			get { return _DataInicial.GetDateTime(); }
			set { _DataInicial.Value = value; }
		}

		public DateTime DataFinal {
			get { return _DataFinal.GetDateTime(); }
			set { _DataFinal.Value = value; }
		}

		public String CodigoOrdemProducao {
			get { return _CodigoOrdemProducao.GetString(); }
			set { _CodigoOrdemProducao.Value = value; }
		}

		public String CodigoItem {
			get { return _CodigoItem.GetString(); }
			set { _CodigoItem.Value = value; }
		}

		public String NomeItem {
			get { return _NomeItem.GetString(); }
			set { _NomeItem.Value = value; }
		}

		public Decimal QuantidadeCorrecaoPositiva {
			get { return _QuantidadeCorrecaoPositiva.GetDecimal(); }
			set { _QuantidadeCorrecaoPositiva.Value = value; }
		}

		public Decimal QuantidadeCorrecaoNegativa {
			get { return _QuantidadeCorrecaoNegativa.GetDecimal(); }
			set { _QuantidadeCorrecaoNegativa.Value = value; }
		}

		public Int32 Origem {
			get { return _Origem.GetInt32(); }
			set { _Origem.Value = value; }
		}
		#endregion
	}
}
