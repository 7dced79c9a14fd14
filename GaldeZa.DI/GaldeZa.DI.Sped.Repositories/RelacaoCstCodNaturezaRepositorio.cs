/*
 * Returns every RelcaoCstCodNatureza record through DBTaxOne.GetAll with no entity filter, unlike
 * the per-entity load in NaturezaReceitaRepositorioNovo.
 */
using System.Collections.Generic;
using GaldeZa.DI.Script;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using TaxOne.Tipos;

namespace GaldeZa.DI.Sped.Repositories
{
    public class RelacaoCstCodNaturezaRepositorio : IRelacaoCstCodNaturezaRepositorio
    {
        public List<RelcaoCstCodNatureza> ObterTodos()
        {
            return DBTaxOne.GetAll<RelcaoCstCodNatureza>();
        }
    }
}
