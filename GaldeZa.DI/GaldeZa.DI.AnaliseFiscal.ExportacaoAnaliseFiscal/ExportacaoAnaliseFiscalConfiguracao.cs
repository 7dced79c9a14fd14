/*
 * Maps one export configuration row to its table and keeps a list of child
 * ExportacaoAnaliseFiscalEntidade rows in step with it. Column values live in TableAdapterField
 * objects that the properties read and write. The constructor wires the base add, update and
 * remove events to handlers that cascade to the child list. After a save, each child gets this ID
 * as its parent key and the list is passed to SaveLines; after a remove, each child's Remove is
 * called. PreencherLinhas loads the children from the database by this ID.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    /// <summary>
	///	Description: Representa a tabela ExportacaoAnaliseFiscalConfiguracao de sua base de dados.<br />
	/// </summary>
	public class ExportacaoAnaliseFiscalConfiguracao : TableAdapter
    {
        public struct Definition { public static readonly string TableName = @"ExportacaoAnaliseFiscalConfiguracao"; }
		public struct FieldsName {
			public static readonly string ID = "ID"; 
			public static readonly string DataInicial = "DataInicial"; 
			public static readonly string DataFinal = "DataFinal"; 
			public static readonly string Descricao = "Descricao"; 
			public static readonly string TipoExportacao = "TipoExportacao"; 
			public static readonly string IndicadorOperacao = "IndicadorOperacao"; 
			public static readonly string UsuarioId = "UsuarioId"; 
			public static readonly string Usuario = "Usuario"; 
			public static readonly string Computador = "Computador"; 
			public static readonly string Diretorio = "Diretorio"; 
			public static readonly string SeperarEntidadeAba = "SeperarEntidadeAba"; 
			public static readonly string TipoArquivo = "TipoArquivo"; 
		}
		/// <summary>
		/// Labels paired with each column name in the TableAdapterField constructors below;
		/// UsuarioId reuses its column name as its label.
		/// </summary>
		public struct FieldsDescription {
			public static readonly string ID = "Nº"; 
			public static readonly string DataInicial = "Data Inicial"; 
			public static readonly string DataFinal = "Data Final"; 
			public static readonly string Descricao = "Descrição"; 
			public static readonly string TipoExportacao = "Tipo Exportação"; 
			public static readonly string IndicadorOperacao = "Indicador Operação"; 
			public static readonly string UsuarioId = "UsuarioId"; 
			public static readonly string Usuario = "Usuário"; 
			public static readonly string Computador = "Computador"; 
			public static readonly string Diretorio = "Diretório"; 
			public static readonly string SeperarEntidadeAba = "Separar Entidade Por Aba"; 
			public static readonly string TipoArquivo = "Tipo Arquivo"; 
		}

		private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
		private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
		private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
		private TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 255);
		private TableAdapterField _TipoExportacao = new TableAdapterField(FieldsName.TipoExportacao, FieldsDescription.TipoExportacao, DbType.Int32);
		private TableAdapterField _IndicadorOperacao = new TableAdapterField(FieldsName.IndicadorOperacao, FieldsDescription.IndicadorOperacao, DbType.Int32);
		private TableAdapterField _UsuarioId = new TableAdapterField(FieldsName.UsuarioId, FieldsDescription.UsuarioId, DbType.Int32);
		private TableAdapterField _Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 50);
		private TableAdapterField _Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
		private TableAdapterField _Diretorio = new TableAdapterField(FieldsName.Diretorio, FieldsDescription.Diretorio, 1000);
		private TableAdapterField _SeperarEntidadeAba = new TableAdapterField(FieldsName.SeperarEntidadeAba, FieldsDescription.SeperarEntidadeAba, DbType.Boolean);
		private TableAdapterField _TipoArquivo = new TableAdapterField(FieldsName.TipoArquivo, FieldsDescription.TipoArquivo, DbType.Int32);

		public ExportacaoAnaliseFiscalConfiguracao() : base(Definition.TableName, false)
		{
            // The list is created before the handlers are attached, so they never meet a null list
            // on a fresh instance; because the property has a public setter, assigning null later
            // makes both handlers throw on ForEach.
            ExportacaoAnaliseFiscalEntidades = new List<ExportacaoAnaliseFiscalEntidade>();

            // Add and update share one handler, so a new configuration and an existing one cascade
            // to their children the same way.
            base.OnAfterAdd    += ExportacaoAnaliseFiscalConfiguracao_OnAfterSave;
            base.OnAfterUpdate += ExportacaoAnaliseFiscalConfiguracao_OnAfterSave;
            base.OnAfterRemove += ExportacaoAnaliseFiscalConfiguracao_OnAfterRemove;
        }

        /// <summary>
        /// Acts only on children held in the list, so child rows that were never loaded through
        /// PreencherLinhas or added by hand are not removed; an empty list removes nothing.
        /// </summary>
        private void ExportacaoAnaliseFiscalConfiguracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            ExportacaoAnaliseFiscalEntidades.ForEach(c => {
                c.Remove();
            });
        }

        private void ExportacaoAnaliseFiscalConfiguracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // The parent key is stamped before SaveLines, so each child is written with this.ID as
            // read after the add or update; for example, a configuration with ID 7 saves every
            // child with ExportacaoAnaliseFiscalConfiguracaoId 7, overwriting whatever value the
            // child held.
            ExportacaoAnaliseFiscalEntidades.ForEach(c => {
                c.ExportacaoAnaliseFiscalConfiguracaoId = this.ID;
            });

            SaveLines<ExportacaoAnaliseFiscalEntidade>(ExportacaoAnaliseFiscalEntidades);

            // Runs only after SaveLines, resetting every child's StateRecord to eState.Unchanged
            // once the list has been handed over.
            ExportacaoAnaliseFiscalEntidades.ForEach(c => {
                c.StateRecord = eState.Unchanged;
            });
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the child list exists and the event
        /// handlers are attached before CopyBy runs.
        /// </summary>
        public ExportacaoAnaliseFiscalConfiguracao(ExportacaoAnaliseFiscalConfiguracao exportacaoAnaliseFiscalConfiguracao) : this()
		{
			CopyBy(exportacaoAnaliseFiscalConfiguracao);
		}

        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
		public DateTime DataInicial { get { return _DataInicial.GetDateTime(); } set { _DataInicial.Value = value; } }
		public DateTime DataFinal { get { return _DataFinal.GetDateTime(); } set { _DataFinal.Value = value; } }
		public int TipoExportacao { get { return _TipoExportacao.GetInt32(); } set { _TipoExportacao.Value = value; } }
		public int IndicadorOperacao { get { return _IndicadorOperacao.GetInt32(); } set { _IndicadorOperacao.Value = value; } }
		public int UsuarioId { get { return _UsuarioId.GetInt32(); } set { _UsuarioId.Value = value; } }
		public string Usuario { get { return _Usuario.GetString(); } set { _Usuario.Value = value; } }
		public string Computador { get { return _Computador.GetString(); } set { _Computador.Value = value; } }
		public string Diretorio { get { return _Diretorio.GetString(); } set { _Diretorio.Value = value; } }
		/// <summary>
		/// The new modifier hides an inherited Descricao member, so code holding this object as a
		/// TableAdapter reaches the base member, not this column.
		/// </summary>
		public new string Descricao { get { return _Descricao.GetString(); } set { _Descricao.Value = value; } }
		public bool SeperarEntidadeAba { get { return _SeperarEntidadeAba.GetBool(); } set { _SeperarEntidadeAba.Value = value; } }
		public int TipoArquivo { get { return _TipoArquivo.GetInt32(); } set { _TipoArquivo.Value = value; } }
		/// <summary>
		/// A plain auto-property with no TableAdapterField behind it, unlike every other value in
		/// this class.
		/// </summary>
		public bool OrdenarItensAnaliseFiscalConformeNF { get; set; }

		public List<ExportacaoAnaliseFiscalEntidade> ExportacaoAnaliseFiscalEntidades { get; set; }

        /// <summary>
        /// Replaces the list rather than merging into it, so any unsaved children already in it are
        /// dropped. It matches rows whose ExportacaoAnaliseFiscalConfiguracaoId equals the current
        /// ID, so ID must be set before calling.
        /// </summary>
        public void PreencherLinhas()
        {
            this.ExportacaoAnaliseFiscalEntidades = DBTaxOne.GetAll<ExportacaoAnaliseFiscalEntidade>(ID, ExportacaoAnaliseFiscalEntidade.FieldsName.ExportacaoAnaliseFiscalConfiguracaoId).ToList();
        }
    }
}
