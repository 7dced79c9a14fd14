/*
 * Maps one row of the ItemDestino table as a TableAdapter model. A row holds Computador, Usuario
 * and Entidade columns, a destination item's code and name, a Decimal destination quantity and a
 * CodigoOrdemServico text column. ItemOrigem declares a column of the same name. Column names and
 * labels sit in two static structs, one private TableAdapterField per column pairs them, and one
 * public property per field exposes its value.
 */
using System;
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models {
	public class ItemDestino : TableAdapter {
		#region Table Name and  Table Description
		/// <summary>
		/// Table name used by the default constructor.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "ItemDestino";
		}
		#endregion

		#region FieldsName 
		/// <summary>
		/// Column names. The fields below are built from these strings, so they, not the property
		/// names, bind values to columns.
		/// </summary>
		public struct FieldsName
		{
			
			public static readonly string Id = "Id";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuario";
			public static readonly string Entidade = "Entidade";
			public static readonly string CodigoItemDestino = "CodigoItemDestino";
			public static readonly string NomeItemDestino = "NomeItemDestino";
			public static readonly string QuantidadeDestino = "QuantidadeDestino";
			public static readonly string CodigoOrdemServico = "CodigoOrdemServico";
		}
		#endregion

		#region FieldsDescription
		/// <summary>
		/// Display labels, paired with FieldsName by member name.
		/// </summary>
		public struct FieldsDescription
		{
			
			public static readonly string Id = "Nº";
			public static readonly string Computador = "Computador";
			public static readonly string Usuario = "Usuário";
			public static readonly string Entidade = "Entidade";
			public static readonly string CodigoItemDestino = "Código Item Destino";
			public static readonly string NomeItemDestino = "Nome Item Destino";
			public static readonly string QuantidadeDestino = "Quantidade Destino";
			public static readonly string CodigoOrdemServico = "Código Ordem Serviço";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Id uses the extended overload with a number, a zero and two boolean flags. It is the
		/// only field here that does.
		/// </summary>
		TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
		TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
		TableAdapterField _Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
		/// <summary>
		/// The item code and name are text columns built with a number instead of a DbType.
		/// </summary>
		TableAdapterField _CodigoItemDestino = new TableAdapterField(FieldsName.CodigoItemDestino, FieldsDescription.CodigoItemDestino, 60);
		TableAdapterField _NomeItemDestino = new TableAdapterField(FieldsName.NomeItemDestino, FieldsDescription.NomeItemDestino, 200);
		TableAdapterField _QuantidadeDestino = new TableAdapterField(FieldsName.QuantidadeDestino, FieldsDescription.QuantidadeDestino, DbType.Decimal);
		TableAdapterField _CodigoOrdemServico = new TableAdapterField(FieldsName.CodigoOrdemServico, FieldsDescription.CodigoOrdemServico, 30);

		#endregion

		#region Default Constructor
		/// <summary>
		/// Binds the model to its table through the base constructor. The field initializers have
		/// already run by then.
		/// </summary>
		public ItemDestino() : base(Definition.TableName, false) { }
		#endregion

		#region Copy Constructor
		/// <summary>
		/// Chains to the default constructor before CopyBy, so the copy is a complete model of this
		/// table before taking the source's values.
		/// </summary>
		public ItemDestino(ItemDestino itemDestino) : this() {
			base.CopyBy(itemDestino);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Getters convert via the field's typed Get method, and setters store values as given.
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

		public String CodigoItemDestino {
			get { return _CodigoItemDestino.GetString(); }
			set { _CodigoItemDestino.Value = value; }
		}

		public String NomeItemDestino {
			get { return _NomeItemDestino.GetString(); }
			set { _NomeItemDestino.Value = value; }
		}

		public Decimal QuantidadeDestino {
			get { return _QuantidadeDestino.GetDecimal(); }
			set { _QuantidadeDestino.Value = value; }
		}

		public String CodigoOrdemServico {
			get { return _CodigoOrdemServico.GetString(); }
			set { _CodigoOrdemServico.Value = value; }
		}
		#endregion
	}
}
