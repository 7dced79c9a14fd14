using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace GaldeZa.DI.PisCofins.Excel
{
    /// <summary>A planilha do registro M630 (contribuição diferida): o modelo vazio e a leitura das suas linhas.</summary>
    public interface IExcelServiceRegistroM630Contrib
    {
        Task ExportarPlanilhaVaziaAsync(string caminho);
        Task<List<DataTable>> ImportarPlanilhaAsync(string caminho);
    }
}
