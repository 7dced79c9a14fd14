/*
 * An async contract for writing a sample mapping sheet and reading a mapping sheet back as
 * DataTables.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.BACEN.Dominio.Excel
{
    public interface IExcelServiceMapeamentoPlanoContas
    {
        Task ExportarPlanilhaExemploAsync(string caminho);

        /// <summary>
        /// The result fits the tables parameter of
        /// IMapeamentoPlanoContasServico.SalvarVinculosPorPlanilha.
        /// </summary>
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
