/*
 * Wraps the Excel exporter and importer for PisCofinsM630 data, running each one on a thread-pool
 * task through Task.Run so callers can await it. Exporting writes an empty sheet that carries only
 * the M630 column definitions and table name. Importing returns the DataTables the importer reads
 * from the file.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GaldeZa.DI.Excel;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.Excel
{
    public class ExcelServiceRegistroM630Contrib : IExcelServiceRegistroM630Contrib
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceRegistroM630Contrib(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlanilhaVaziaAsync(string caminho)
        {
            await Task.Run(() => {
                // Adicionar must come before Exportar, so that the empty table is registered on
                // the shared exporter instance before it is written.
                _exportador.Adicionar(new List<PisCofinsM630>(), PisCofinsM630.ObterColunasExcel(), PisCofinsM630.Definition.TableName);
                _exportador.Exportar(caminho, false);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() =>
            {
                return _importador.LeituraDeArquivoExcel(caminho, false);
            });
        }
    }
}
