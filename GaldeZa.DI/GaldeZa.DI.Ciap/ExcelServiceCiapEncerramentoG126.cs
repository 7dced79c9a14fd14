/*
 * Turns the template export and the spreadsheet import into awaitable tasks by running the
 * injected exporter and importer on the thread pool. The export adds an empty list with the ten
 * columns from ObterColunasExcel under the table name, then writes it to the path. The import
 * returns the DataTables that SalvarPorPlanilha later searches by that table name.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data;
using OfficeOpenXml;
using GaldeZa.DI.Excel;

namespace GaldeZa.DI.Ciap
{
    public class ExcelServiceCiapEncerramentoG126 : IExcelServiceCiapEncerramentoG126
    {
        private readonly IExportadorExcel _exportador;
        private readonly IImportadorDeExcel _importador;
        public ExcelServiceCiapEncerramentoG126(IExportadorExcel exportador, IImportadorDeExcel importador)
        {
            _exportador = exportador;
            _importador = importador;
        }

        public async Task ExportarPlanilhaVaziaAsync(string caminho)
        {
            await Task.Run(() =>
            {
                _exportador.Adicionar(new List<CiapEncerramentoG126>(), CiapEncerramentoG126.ObterColunasExcel(), CiapEncerramentoG126.Definition.TableName);
                _exportador.Exportar(caminho, false);
            });
        }

        public async Task<List<DataTable>> ImportarPlanilhaAsync(string caminho)
        {
            return await Task.Run(() => _importador.LeituraDeArquivoExcel(caminho, false));
        }


    }


}
