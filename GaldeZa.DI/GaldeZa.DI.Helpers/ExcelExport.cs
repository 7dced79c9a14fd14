/*
 * Holds the inputs for an Excel export and hands them to ExportarDeExcelGenerico. Grouped rows are
 * written to the given path and file name with the given column map.
 */
namespace GaldeZa.DI.Helpers
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Obberel.DI;
    using GaldeZa.DI.Helpers.ExportadorDeExcel;
    using GaldeZa.DI.StatusProgresso;

    /// <summary>
    /// Parameter bag for the export. Colunas maps column keys to header text, and Grupos holds rows
    /// already grouped by a string key.
    /// </summary>
    public class ParametrosExcel<T> where T : TableAdapter, new()
    {
        public string FilePath { get; set; }
        public Dictionary<string, string> Colunas { get; set; }
        public string NomeArquivo { get; set; }
        public List<T> Linhas { get; set; }
        public List<IGrouping<string, T>> Grupos { get; set; }
    }

    public class ExportadorDeExcelComProgressBar<T> : IExportarExcel<T>
        where T : TableAdapter, new()
    {
        public BackgroundWorker GerarArquivoWorker { get; set; }
        private StatusProgressoBase _statusProgressoBase;

        /// <summary>
        /// Reads only Grupos, FilePath, NomeArquivo and Colunas from the parameters. A fresh
        /// exporter is created on every call and nothing is kept between calls.
        /// </summary>
        public void ExportarExcel(ParametrosExcel<T> parametros)
        {
            var exportarDeExcelGenerico = new ExportarDeExcelGenerico();

            exportarDeExcelGenerico.ExportarAgrupado(parametros.Grupos, parametros.FilePath,
                parametros.NomeArquivo, parametros.Colunas);
        }
    }
}
