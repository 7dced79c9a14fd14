using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.ImportacaoBlocoI
{
    /// <summary>
    /// Save, update and remove each take a batch. ImportarPlanilha accepts the DataTable list type
    /// that IExcelServiceBlocoI returns.
    /// </summary>
    public interface ITabelasBlocoIService
    {
        
        IEnumerable<PisCofinsReceitaBlocoI> ObterTodasReceitas();
        void SalvarReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas);
        void AtualizarReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas);
        void RemoverReceitas(IEnumerable<PisCofinsReceitaBlocoI> receitas);
        void ImportarPlanilha(IEnumerable<DataTable> dataTables);
    }
}
