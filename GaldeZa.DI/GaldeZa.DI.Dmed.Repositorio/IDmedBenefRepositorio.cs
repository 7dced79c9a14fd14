/*
 * Beneficiary persistence: read and remove by period id, plus params-array insert, update and
 * remove. A params call also accepts one item, or none, which passes an empty array.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public interface IDmedBenefRepositorio
    {
        List<DmedBeneficiario> ObterBeneficiariosPorPeriodo(int periodoId);

        void IncluirEmLote(params DmedBeneficiario[] dmedMovimentos);

        void Atualizar(params DmedBeneficiario[] dmedMovimentos);

        void Remover(params DmedBeneficiario[] dmedMovimentos);

        void RemoverPorPeriodo(int periodoId);
    }
}
