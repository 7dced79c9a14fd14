/*
 * Maps one row of the ItemOrigem table as a TableAdapter model. A row holds Computador, Usuario
 * and Entidade columns, the start and conclusion dates of a service order, a CodigoOrdemServico
 * text column, and an item code and name with a Decimal origin quantity. ItemDestino declares a
 * CodigoOrdemServico column as well. Column names and labels live in two static structs, each
 * private field pairs one of each, and each public property reads or writes its field.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models {
	public class ItemOrigem : TableAdapter {
		#region Table Name and  Table Description
		/// <summary>
		/// Table name passed to TableAdapter when a model is created.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "ItemOrigem";
		}
		#endregion

		#region FieldsName 
		/// <summary>
		/// Column names used to build the fields below.
		/// </summary>
		public struct FieldsName
		{
			
			public static readonly string Id = "Id";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicioOrdemServico = "DataInicioOrdemServico";
			/// <summary>
			/// The column name is spelled DataConclucaoOrdemServico, and any mapping that uses this
			/// constant depends on that exact text.
			/// </summary>
			public static readonly string DataConclucaoOrdemServico = "DataConclucaoOrdemServico";
			public static readonly string CodigoOrdemServico = "CodigoOrdemServico";
			public static readonly string CodigoItem = "CodigoItem";
			public static readonly string NomeItem = "NomeItem";
			public static readonly string QuantidadeOrigem = "QuantidadeOrigem";
		}
		#endregion

		#region FieldsDescription
		/// <summary>
		/// Labels for each column, matched to FieldsName member by member.
		/// </summary>
		public struct FieldsDescription
		{
			
			public static readonly string Id = "Nº";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuário";
			public static readonly string Entidade = "Entidade";
			public static readonly string DataInicioOrdemServico = "Data Inicio Ordem Serviço";
			public static readonly string DataConclucaoOrdemServico = "Data Conclução Ordem Serviço";
			public static readonly string CodigoOrdemServico = "Código Ordem Serviço";
			public static readonly string CodigoItem = "Código Item";
			public static readonly string NomeItem = "Nome Item";
			public static readonly string QuantidadeOrigem = "Quantidade Origem";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Id is the only field built with the longer Int32 overload: a number, a zero and two
		/// boolean flags.
		/// </summary>
		TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
		TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
		TableAdapterField _Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
		/// <summary>
		/// The two service order dates are separate DateTime columns. No ordering between them is
		/// enforced in this class.
		/// </summary>
		TableAdapterField _DataInicioOrdemServico = new TableAdapterField(FieldsName.DataInicioOrdemServico, FieldsDescription.DataInicioOrdemServico, DbType.DateTime);
		TableAdapterField _DataConclucaoOrdemServico = new TableAdapterField(FieldsName.DataConclucaoOrdemServico, FieldsDescription.DataConclucaoOrdemServico, DbType.DateTime);
		TableAdapterField _CodigoOrdemServico = new TableAdapterField(FieldsName.CodigoOrdemServico, FieldsDescription.CodigoOrdemServico, 30);
		TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
		TableAdapterField _NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
		/// <summary>
		/// A single Decimal origin quantity, read back through GetDecimal.
		/// </summary>
		TableAdapterField _QuantidadeOrigem = new TableAdapterField(FieldsName.QuantidadeOrigem, FieldsDescription.QuantidadeOrigem, DbType.Decimal);

		#endregion

		#region Default Constructor
		/// <summary>
		/// Creates a model bound to this table name. The fields are initialised before the base
		/// constructor runs.
		/// </summary>
		public ItemOrigem() : base(Definition.TableName, false) { }
		#endregion

		#region Copy Constructor
		/// <summary>
		/// Builds a default model first, then copies the source's values into it with CopyBy.
		/// </summary>
		public ItemOrigem(ItemOrigem itemOrigem) : this() {
			base.CopyBy(itemOrigem);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Each getter converts the stored Value with a typed accessor, and each setter assigns it
		/// directly.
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

		public DateTime DataInicioOrdemServico {
			get { return _DataInicioOrdemServico.GetDateTime(); }
			set { _DataInicioOrdemServico.Value = value; }
		}

		public DateTime DataConclucaoOrdemServico {
			get { return _DataConclucaoOrdemServico.GetDateTime(); }
			set { _DataConclucaoOrdemServico.Value = value; }
		}

		public String CodigoOrdemServico {
			get { return _CodigoOrdemServico.GetString(); }
			set { _CodigoOrdemServico.Value = value; }
		}

		public String CodigoItem {
			get { return _CodigoItem.GetString(); }
			set { _CodigoItem.Value = value; }
		}

		public String NomeItem {
			get { return _NomeItem.GetString(); }
			set { _NomeItem.Value = value; }
		}

		public Decimal QuantidadeOrigem {
			get { return _QuantidadeOrigem.GetDecimal(); }
			set { _QuantidadeOrigem.Value = value; }
		}
		#endregion
	}
}
