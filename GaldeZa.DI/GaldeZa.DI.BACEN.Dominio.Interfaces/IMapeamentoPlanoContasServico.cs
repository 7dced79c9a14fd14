/*
 * Reads standard plan periods by entity and plan accounts by period, and saves account links read
 * from spreadsheet tables into a given period.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.BACEN.Dominio.Interfaces
{
    public interface IMapeamentoPlanoContasServico
    {
        /// <summary>
        /// The parameter is a period id, whereas ObterPeriodosPor takes an entity id.
        /// </summary>
        IEnumerable<PlanoContasCosifPadrao> ObterPor(int periodoId);

        IEnumerable<PlanoContasCosifPadraoPeriodo> ObterPeriodosPor(int entidadeId);

        /// <summary>
        /// The tables match what IExcelServiceMapeamentoPlanoContas.ImportarPlanilhaAsync returns.
        /// </summary>
        void SalvarVinculosPorPlanilha(IEnumerable<DataTable> tabelas, PlanoContasCosifPadraoPeriodo periodo);
    }
}
