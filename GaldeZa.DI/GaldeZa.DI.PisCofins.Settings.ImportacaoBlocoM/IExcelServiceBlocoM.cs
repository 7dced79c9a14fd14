/*
 * Defines a contract for Block M spreadsheets. For each of the M220, M620, M225 and M625 records
 * there is a pair of methods: one exports a list of records and one exports a sample template. A
 * single ImportarPlanilhaAsync reads any of them back as DataTables, so the caller must work out
 * which record type each table holds.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoM
{
    public interface IExcelServiceBlocoM
    {
        Task ExportarPlanilhaM220Async(List<PisCofinsM220> registros, string caminho);
        Task ExportarPlanilhaExemploM220Async(string caminho);
        Task ExportarPlanilhaM620Async(List<PisCofinsM620> registros, string caminho);
        Task ExportarPlanilhaExemploM620Async(string caminho);
        Task ExportarPlanilhaM225Async(List<PisCofinsM225> registros, string caminho);
        Task ExportarPlanilhaExemploM225Async(string caminho);
        Task ExportarPlanilhaM625Async(List<PisCofinsM625> registros, string caminho);
        Task ExportarPlanilhaExemploM625Async(string caminho);
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
