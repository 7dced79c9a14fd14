/*
 * Async spreadsheet contract for CIAP G126 closing: writes an empty sheet to a path and reads a
 * sheet back as DataTables.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.Ciap
{
    public interface IExcelServiceCiapEncerramentoG126
    {
        Task ExportarPlanilhaVaziaAsync(string caminho);
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
