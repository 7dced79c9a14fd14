/*
 * Fetches DMED movements for an establishment and date range, narrowed by two boolean filter
 * flags.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public interface IMovDmedRepository
    {
        List<DmedMovimento> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool filtrarPorModelo55e99ComChaveAutenticacao, bool filtrarNotasDeSaidaPorDataDePagamento);
    }
}
