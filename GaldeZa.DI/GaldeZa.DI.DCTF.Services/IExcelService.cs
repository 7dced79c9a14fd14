/*
 * Async DCTF spreadsheet contract: writes an example sheet to a path and reads a sheet back as
 * DataTables.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.DCTF.Services
{
    public interface IExcelService
    {
        Task ExportarPlanilhaExemploAsync(string caminho);
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
