/*
 * Maps one row of the InsumoConsumidoTerceiro table as a TableAdapter model. A row holds
 * Computador, Usuario and Entidade columns, an OrdemProducao code, the date on which consumption
 * is recognised, the consumed item's code and name with a Decimal quantity, and a
 * CodigoItemSubstituido column for another item's code. Two static structs hold the column names
 * and labels, the private fields pair them, and each public property reads or writes one field.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models {
	public class InsumoConsumidoTerceiro : TableAdapter {
		#region Table Name and  Table Description
		/// <summary>
		/// Table name passed to TableAdapter by the default constructor.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "InsumoConsumidoTerceiro";
		}
		#endregion

		#region FieldsName 
		/// <summary>
		/// Column names. Unlike the correction models, this one names the order column
		/// OrdemProducao, not CodigoOrdemProducao, so anything built from these constants must use
		/// this spelling.
		/// </summary>
		public struct FieldsName
		{
			
			public static readonly string Id = "Id";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string OrdemProducao = "OrdemProducao";
			public static readonly string DataReconhecimentoConsumo = "DataReconhecimentoConsumo";
			public static readonly string CodigoItem = "CodigoItem";
			public static readonly string NomeItem = "NomeItem";
			public static readonly string QuantidadeConsumo = "QuantidadeConsumo";
			public static readonly string CodigoItemSubstituido = "CodigoItemSubstituido";
		}
		#endregion

		#region FieldsDescription
		/// <summary>
		/// Labels matched to FieldsName member by member. They reach each field only as its second
		/// constructor argument.
		/// </summary>
		public struct FieldsDescription
		{
			
			public static readonly string Id = "Nº";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuário";
			public static readonly string Entidade = "Entidade";
			public static readonly string OrdemProducao = "Ordem Produção";
			public static readonly string DataReconhecimentoConsumo = "Data Reconhecimento Consumo";
			public static readonly string CodigoItem = "Código Item";
			public static readonly string NomeItem = "Nome Item";
			public static readonly string QuantidadeConsumo = "Quantidade Consumo";
			public static readonly string CodigoItemSubstituido = "Código Item Substituído";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Id is the only field built with the longer Int32 overload, which takes a number, a zero
		/// and two boolean flags. Every other field here passes a DbType or a single number.
		/// </summary>
		TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
		TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
		TableAdapterField _Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
		/// <summary>
		/// OrdemProducao is a text column, so its property is a String read through GetString.
		/// </summary>
		TableAdapterField _OrdemProducao = new TableAdapterField(FieldsName.OrdemProducao, FieldsDescription.OrdemProducao, 60);
		/// <summary>
		/// The recognition date is the only DateTime column in this model.
		/// </summary>
		TableAdapterField _DataReconhecimentoConsumo = new TableAdapterField(FieldsName.DataReconhecimentoConsumo, FieldsDescription.DataReconhecimentoConsumo, DbType.DateTime);
		TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
		TableAdapterField _NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
		/// <summary>
		/// A single Decimal quantity here, in place of the positive and negative pair used by the
		/// correction models.
		/// </summary>
		TableAdapterField _QuantidadeConsumo = new TableAdapterField(FieldsName.QuantidadeConsumo, FieldsDescription.QuantidadeConsumo, DbType.Decimal);
		TableAdapterField _CodigoItemSubstituido = new TableAdapterField(FieldsName.CodigoItemSubstituido, FieldsDescription.CodigoItemSubstituido, 60);

		#endregion

		#region Default Constructor
		/// <summary>
		/// Passes the table name and a false flag to the base class. The fields above are
		/// initialised before that call.
		/// </summary>
		public InsumoConsumidoTerceiro() : base(Definition.TableName, false) { }
		#endregion

		#region Copy Constructor
		/// <summary>
		/// Calls the default constructor first, so the base is set up for this table, and then
		/// copies the source's values with CopyBy.
		/// </summary>
		public InsumoConsumidoTerceiro(InsumoConsumidoTerceiro insumoConsumidoTerceiro) : this() {
			base.CopyBy(insumoConsumidoTerceiro);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Each getter converts the stored Value with a typed accessor, and each setter assigns it
		/// directly, without validation.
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

		public String OrdemProducao {
			get { return _OrdemProducao.GetString(); }
			set { _OrdemProducao.Value = value; }
		}

		public DateTime DataReconhecimentoConsumo {
			get { return _DataReconhecimentoConsumo.GetDateTime(); }
			set { _DataReconhecimentoConsumo.Value = value; }
		}

		public String CodigoItem {
			get { return _CodigoItem.GetString(); }
			set { _CodigoItem.Value = value; }
		}

		public String NomeItem {
			get { return _NomeItem.GetString(); }
			set { _NomeItem.Value = value; }
		}

		public Decimal QuantidadeConsumo {
			get { return _QuantidadeConsumo.GetDecimal(); }
			set { _QuantidadeConsumo.Value = value; }
		}

		public String CodigoItemSubstituido {
			get { return _CodigoItemSubstituido.GetString(); }
			set { _CodigoItemSubstituido.Value = value; }
		}
		#endregion
	}
}
