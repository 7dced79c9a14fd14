/*
 * An async contract for spreadsheets at a given path: writing a sample sheet, writing a sheet from
 * ContaDemonstrativoCosifExcel rows, and reading a sheet back as DataTables.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.BACEN.Dominio.Excel
{
    public interface IExcelServiceDemonstrativoCosif
    {
        Task ExportarPlanilhaExemploAsync(string caminho);

        Task ExportarPlanilhaAsync(string caminho, List<ContaDemonstrativoCosifExcel> contas);

        /// <summary>
        /// The returned list fits the IEnumerable&lt;DataTable&gt; parameter of
        /// IDemonstrativoCosifServico.SalvarContasDemonstrativoPorPlanilha.
        /// </summary>
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
