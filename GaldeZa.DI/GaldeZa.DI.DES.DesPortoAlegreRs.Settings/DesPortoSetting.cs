/*
 * A persisted settings row for the Porto Alegre declaration: the entity, the start and end dates
 * and the bookkeeping type, keyed by Id. Each public property reads its value from a private typed
 * field and writes the value back to it. The field column names and labels come from the nested
 * FieldsName and FieldsDescription structs.
 */
using System;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public class DesPortoAlegreRsSetting : TableAdapter
	{
		public DesPortoAlegreRsSetting() : base(Definition.TableName)
		{
		}

		/// <summary>
		/// This constructor takes its values from another setting through CopyBy and does not pass
		/// Definition.TableName to a base constructor.
		/// </summary>
		public DesPortoAlegreRsSetting(DesPortoAlegreRsSetting setting)
		{
			CopyBy(setting);
		}

		/// <summary>
		/// Only Id passes the extra size and flag arguments; the other four fields use the
		/// three-argument form.
		/// </summary>
		private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
		private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
		private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
		private readonly TableAdapterField m_TipoEscrituracao = new TableAdapterField(FieldsName.TipoEscrituracao, FieldsDescription.TipoEscrituracao, DbType.Int32);


		public int Id
		{
			// Getters convert the stored field value through GetInt32 or GetDateTime; setters
			// assign the raw value.
			get { return m_Id.GetInt32(); }
			set { m_Id.Value = value; }
		}

		public int EntidadeId
		{
			get { return m_EntidadeId.GetInt32(); }
			set { m_EntidadeId.Value = value; }
		}

		public DateTime DataInicial
		{
			get { return m_DataInicial.GetDateTime(); }
			set { m_DataInicial.Value = value; }
		}

		public DateTime DataFinal
		{
			get { return m_DataFinal.GetDateTime(); }
			set { m_DataFinal.Value = value; }
		}

		public int TipoEscrituracao
		{
			get { return m_TipoEscrituracao.GetInt32(); }
			set { m_TipoEscrituracao.Value = value; }
		}


		public struct Definition
		{
			public static readonly string TableName = "DesPortoAlegreRsSetting";
		}

		/// <summary>
		/// Column names given to each field, one for each property and spelled the same.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DataInicial = "DataInicial";
			public static readonly string DataFinal = "DataFinal";
			public static readonly string TipoEscrituracao = "TipoEscrituracao";
		}

		/// <summary>
		/// Display labels in the same order as FieldsName, with spaces and accents added;
		/// EntidadeId is shown as "Entidade".
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "Entidade";
			public static readonly string DataInicial = "Data Inicial";
			public static readonly string DataFinal = "Data Final";
			public static readonly string TipoEscrituracao = "Tipo de Escrituração";
		}
	}
}
