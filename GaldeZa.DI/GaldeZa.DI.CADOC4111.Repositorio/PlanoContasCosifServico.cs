/*
 * Reads and saves COSIF chart periods and their account rows through DBGaldeZa. Periods are
 * fetched by entity and rows by period. Saving rows first stamps each one with the given period's
 * Id, so the period should already carry its Id before SalvarPlanosContasCosif is called.
 */
using DevExpress.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.CADOC4111.Dominio;
using GaldeZa.DI.CADOC4111.Dominio.Interfaces;

namespace GaldeZa.DI.CADOC4111.Repositorio
{
    public class PlanoContasCosifServico : IPlanoContasCosifServico
    {
        public IEnumerable<PlanoContasCosifPeriodo> ObterPeriodosPor(int entidadeId)
        {
            return DBGaldeZa.GetAll<PlanoContasCosifPeriodo>(entidadeId, PlanoContasCosifPeriodo.FieldsName.EntidadeId);
        }

        public IEnumerable<PlanoContasCosif> ObterPor(int planoContasCosifPeriodoId)
        {
            return DBGaldeZa.GetAll<PlanoContasCosif>(planoContasCosifPeriodoId, PlanoContasCosif.FieldsName.PlanoContasCosifPeriodoId);
        }

        public void SalvarPlanoContasCosifPeriodo(PlanoContasCosifPeriodo planoContasCosifPeriodo)
        {
            DBGaldeZa.Save(planoContasCosifPeriodo);
        }

        public void SalvarPlanosContasCosif(IEnumerable<PlanoContasCosif> planoContasCosif, PlanoContasCosifPeriodo planoContasCosifPeriodo)
        {
            // The sequence is enumerated here and again by ToList, so it must yield the same
            // instances both times. Otherwise the stamped Ids do not reach SaveLines.
            planoContasCosif.ForEach(x => x.PlanoContasCosifPeriodoId = planoContasCosifPeriodo.Id);
            DBGaldeZa.SaveLines(planoContasCosif.ToList());
        }
    }
}
