/*
 * Maps one child row that links an export configuration, through
 * ExportacaoAnaliseFiscalConfiguracaoId, to an EntidadeId. ExportacaoAnaliseFiscalConfiguracao
 * loads, saves and removes these rows and stamps its own ID on each one before saving.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    /// <summary>
	///	Description: Representa a tabela ExportacaoAnaliseFiscalEntidade de sua base de dados.<br />
	/// </summary>
	public class ExportacaoAnaliseFiscalEntidade : TableAdapter
    {
        public struct Definition { public static readonly string TableName = @"ExportacaoAnaliseFiscalEntidade"; }
		public struct FieldsName {
			public static readonly string ID = "ID"; 
			/// <summary>
			/// ExportacaoAnaliseFiscalConfiguracao.PreencherLinhas filters on this column to find
			/// the children of one configuration.
			/// </summary>
			public static readonly string ExportacaoAnaliseFiscalConfiguracaoId = "ExportacaoAnaliseFiscalConfiguracaoId"; 
			public static readonly string EntidadeId = "EntidadeId"; 
		}
		public struct FieldsDescription {
			public static readonly string ID = "Nº"; 
			public static readonly string ExportacaoAnaliseFiscalConfiguracaoId = "ExportacaoAnaliseFiscalConfiguracaoId"; 
			public static readonly string EntidadeId = "EntidadeId"; 
		}

		private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
		private TableAdapterField _ExportacaoAnaliseFiscalConfiguracaoId = new TableAdapterField(FieldsName.ExportacaoAnaliseFiscalConfiguracaoId, FieldsDescription.ExportacaoAnaliseFiscalConfiguracaoId, DbType.Int32);
		private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

		public ExportacaoAnaliseFiscalEntidade() : base(Definition.TableName, false)
		{
		}

		/// <summary>
		/// Calls the parameterless constructor first, so the base is given the table name before
		/// CopyBy runs.
		/// </summary>
		public ExportacaoAnaliseFiscalEntidade(ExportacaoAnaliseFiscalEntidade exportacaoAnaliseFiscalEntidade) : this()
		{
			CopyBy(exportacaoAnaliseFiscalEntidade);
		}

        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
		/// <summary>
		/// The configuration's save handler overwrites this with the parent's ID, so a value set
		/// here is replaced whenever the row is saved through its parent.
		/// </summary>
		public int ExportacaoAnaliseFiscalConfiguracaoId { get { return _ExportacaoAnaliseFiscalConfiguracaoId.GetInt32(); } set { _ExportacaoAnaliseFiscalConfiguracaoId.Value = value; } }
		public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
	}
}
