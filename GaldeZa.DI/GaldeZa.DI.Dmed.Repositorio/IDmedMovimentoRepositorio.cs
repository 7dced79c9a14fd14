/*
 * Movement persistence shaped like the beneficiary repository: read and remove by period, plus
 * params-array batch insert, remove and update.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public interface IDmedMovimentoRepositorio
    {
        List<DmedMovimento> ObterMovimentoPorPeriodo(int periodoId);

        void IncluirEmLote(params DmedMovimento[] dmedMovimentos);

        void Remover(params DmedMovimento[] dmedMovimentos);

        void RemoverPorPeriodo(int periodoId);

        void Atualizar(params DmedMovimento[] dmedMovimentos);
    }
}
