using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI
{
    /// <summary>
    /// Import returns raw DataTable objects; turning them into receipts happens outside this
    /// service.
    /// </summary>
    public interface IExcelServiceBlocoI
    {
        Task ExportarPlaninlhaExcel(List<PisCofinsReceitaBlocoI> receitas, string caminhho);
        Task ExportarPlanilhaExemploAsync(string caminho);
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
