/*
 * Lists COSIF plan periods by entity and accounts by period id, and saves periods and account
 * batches. Unlike IPlanoContasCosifPadraoServico, it has no spreadsheet import method.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.CADOC4111.Dominio.Interfaces
{
    public interface IPlanoContasCosifServico
    {
        IEnumerable<PlanoContasCosifPeriodo> ObterPeriodosPor(int entidadeId);

        /// <summary>
        /// The parameter is a period id, not an entity id.
        /// </summary>
        IEnumerable<PlanoContasCosif> ObterPor(int planoContasCosifPeriodoId);

        void SalvarPlanoContasCosifPeriodo(PlanoContasCosifPeriodo planoContasCosifPeriodo);

        void SalvarPlanosContasCosif(IEnumerable<PlanoContasCosif> planoContasCosif, PlanoContasCosifPeriodo planoContasCosifPeriodo);
    }
}
