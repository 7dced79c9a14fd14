/*
 * Maps one row of the CorrecacaoApontamentoDetalhe table on the same TableAdapter pattern. A row
 * holds Computador, Usuario and Entidade columns, a production order code, an item code and name,
 * positive and negative correction quantities, and a CodigoItemSubstituto text column. Unlike the
 * CorrecacaoApontamento model, it has no date or Origem columns. Two static structs hold the names
 * and labels, each private field joins one of each, and each public property passes values to and
 * from its field.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models {
	public class CorrecacaoApontamentoDetalhe : TableAdapter {
		#region Table Name and  Table Description
		/// <summary>
		/// Table name given to the base constructor. This is the single place that ties the model
		/// to its table.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "CorrecacaoApontamentoDetalhe";
		}
		#endregion

		#region FieldsName 
		/// <summary>
		/// Column names. The fields are built from these strings, so renaming a column means
		/// changing the text here while the property names stay as they are.
		/// </summary>
		public struct FieldsName
		{
			
			public static readonly string Id = "Id";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string CodigoOrdemProducao = "CodigoOrdemProducao";
			public static readonly string CodigoItem = "CodigoItem";
			public static readonly string NomeItem = "NomeItem";
			public static readonly string QuantidadeCorrecaoPositiva = "QuantidadeCorrecaoPositiva";
			public static readonly string QuantidadeCorrecaoNegativa = "QuantidadeCorrecaoNegativa";
			public static readonly string CodigoItemSubstituto = "CodigoItemSubstituto";
		}
		#endregion

		#region FieldsDescription
		/// <summary>
		/// Labels for each column, paired with FieldsName by member name.
		/// </summary>
		public struct FieldsDescription
		{
			
			public static readonly string Id = "Nº";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuário";
			public static readonly string Entidade = "Entidade";
			public static readonly string CodigoOrdemProducao = "Código Ordem Produção";
			public static readonly string CodigoItem = "Código Item";
			public static readonly string NomeItem = "Nome Item";
			public static readonly string QuantidadeCorrecaoPositiva = "Quantidade Correção Positiva";
			public static readonly string QuantidadeCorrecaoNegativa = "Quantidade Correção Negativa";
			public static readonly string CodigoItemSubstituto = "Código Item Substituto";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Id alone uses the extended overload, with a number, a zero and two boolean flags after
		/// DbType.Int32. The rest pass either a DbType or just a number.
		/// </summary>
		TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
		TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
		TableAdapterField _Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
		TableAdapterField _CodigoOrdemProducao = new TableAdapterField(FieldsName.CodigoOrdemProducao, FieldsDescription.CodigoOrdemProducao, 30);
		TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
		TableAdapterField _NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 60);
		TableAdapterField _QuantidadeCorrecaoPositiva = new TableAdapterField(FieldsName.QuantidadeCorrecaoPositiva, FieldsDescription.QuantidadeCorrecaoPositiva, DbType.Decimal);
		TableAdapterField _QuantidadeCorrecaoNegativa = new TableAdapterField(FieldsName.QuantidadeCorrecaoNegativa, FieldsDescription.QuantidadeCorrecaoNegativa, DbType.Decimal);
		/// <summary>
		/// CodigoItemSubstituto is built the same way as CodigoItem, with a number and no DbType,
		/// and it is read back as a String.
		/// </summary>
		TableAdapterField _CodigoItemSubstituto = new TableAdapterField(FieldsName.CodigoItemSubstituto, FieldsDescription.CodigoItemSubstituto, 60);

		#endregion

		#region Default Constructor
		/// <summary>
		/// Creates a model bound to this table name. C# runs the field initializers before the base
		/// constructor call, so all fields are ready when it returns.
		/// </summary>
		public CorrecacaoApontamentoDetalhe() : base(Definition.TableName, false) { }
		#endregion

		#region Copy Constructor
		/// <summary>
		/// Runs the default constructor before CopyBy, so the copy starts as a fully built model of
		/// the same table and then takes its values from the source.
		/// </summary>
		public CorrecacaoApontamentoDetalhe(CorrecacaoApontamentoDetalhe correcacaoApontamentoDetalhe) : this() {
			base.CopyBy(correcacaoApontamentoDetalhe);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Getters convert through the field's typed accessor, and setters store the value
		/// unchanged. Nothing here validates ranges or nulls.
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
		/// The properties appear in a different order from the fields. Each one is tied to its
		/// field by reference only, so declaration order has no effect.
		/// </summary>
		public String CodigoItem {
			get { return _CodigoItem.GetString(); }
			set { _CodigoItem.Value = value; }
		}

		public String CodigoOrdemProducao {
			get { return _CodigoOrdemProducao.GetString(); }
			set { _CodigoOrdemProducao.Value = value; }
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

		public String CodigoItemSubstituto {
			get { return _CodigoItemSubstituto.GetString(); }
			set { _CodigoItemSubstituto.Value = value; }
		}
		#endregion
	}
}
