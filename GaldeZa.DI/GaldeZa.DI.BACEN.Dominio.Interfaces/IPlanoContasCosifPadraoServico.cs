/*
 * Manages standard COSIF plan periods and their accounts. It lists periods by entity and accounts
 * by period id, and saves a period, a batch of accounts or spreadsheet-imported accounts.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.BACEN.Dominio.Interfaces
{
    public interface IPlanoContasCosifPadraoServico
    {
        IEnumerable<PlanoContasCosifPadraoPeriodo> ObterPeriodosPor(int entidadeId);

        /// <summary>
        /// Expects a period id, such as one from a record returned by ObterPeriodosPor.
        /// </summary>
        IEnumerable<PlanoContasCosifPadrao> ObterPor(int planoContasCosifPeriodoId);

        void SalvarPlanoContasCosifPeriodo(PlanoContasCosifPadraoPeriodo planoContasCosifPeriodo);

        /// <summary>
        /// Saves a batch of accounts against the given period rather than one account at a time.
        /// </summary>
        void SalvarPlanosContasCosif(IEnumerable<PlanoContasCosifPadrao> planoContasCosif, PlanoContasCosifPadraoPeriodo planoContasCosifPadraoPeriodo);

        /// <summary>
        /// Takes tables from IExcelServicePlanoContasCosif.ImportarPlanilhaAsync and stores their
        /// rows under the given period.
        /// </summary>
        void SalvarPlanoContasPorPlanilha(IEnumerable<DataTable> tabelas, PlanoContasCosifPadraoPeriodo planoContasCosifPadraoPeriodo);
    }
}
