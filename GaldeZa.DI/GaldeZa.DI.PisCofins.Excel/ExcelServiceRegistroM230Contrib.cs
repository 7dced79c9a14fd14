/*
 * Wraps the shared Excel exporter and importer for PisCofinsM230 sheets, running each blocking
 * call on a thread-pool task so callers can await it. The blank-template export registers an empty
 * list with the M230 column set and table name, then writes the file to the given path.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GaldeZa.DI.Excel;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.Excel
{
    public class ExcelServiceRegistroM230Contrib : IExcelServiceRegistroM230Contrib
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;

        public ExcelServiceRegistroM230Contrib(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlanilhaVaziaAsync(string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(new List<PisCofinsM230>(), PisCofinsM230.ObterColunasExcel(), PisCofinsM230.Definition.TableName);
                _exportador.Exportar(caminho, false);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() =>
            {
                // Returns the importer's tables as they are; nothing here maps rows to
                // PisCofinsM230.
                var datatable = _importador.LeituraDeArquivoExcel(caminho, false);
                return datatable;
            });
        }
    }
}
