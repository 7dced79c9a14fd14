/*
 * Contracts for exporting lists of rows to Excel pages, optionally reporting progress through a
 * BackgroundWorker, and for importing an Excel file as a list of DataTables.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.StatusProgresso;

namespace GaldeZa.DI.Excel
{
	public interface IExportadorExcel
	{
		/// <summary>
		/// T must derive from TableAdapter, and both the column map and the page name are optional.
		/// AdicionarInformacoes drops that constraint but requires both arguments.
		/// </summary>
		void Adicionar<T>(List<T> linhas, Dictionary<string, string> colunas = null, string nomeDaPagina = null) where T : TableAdapter;

		void Exportar(string diretorio, bool autoFitColumnRow = false);

		void Exportar(bool exibirMsg, string pCaminhoNomeDoArquivo);

		void AdicionarInformacoes<T>(List<T> linhas, Dictionary<string, string> colunas, string nomeDaPagina);

		void ExportarComProgresso(string diretorio, BackgroundWorker backgroundWorker, StatusProgressoBase statusProgressoBase);
	}
	public interface IImportadorDeExcel
	{
		List<DataTable> LeituraDeArquivoExcel(string diretorio, bool converteNuloEmZero = false);
	}
}
