/*
 * Declares a lookup of ECF item rows for reduction codes; params lets callers pass the codes one
 * by one or as an array.
 */
using System.Collections.Generic;
using GaldeZa.DI.ImpressoraFiscal;

namespace GaldeZa.DI.Sped.Repositories
{
    public interface IItensDaReducaoRepositorio
    {
        IEnumerable<MovEcfItem> ObterPor(params int[] codigosDaReducao);
    }
}
