/*
 * Declares a lookup of ECF tax rows for a set of reduction codes, passed as an array.
 */
using System.Collections.Generic;
using GaldeZa.DI.ImpressoraFiscal;

namespace GaldeZa.DI.Sped.Repositories
{
    public interface IImpostosDaReducaoRepositorio
    {
        IEnumerable<MovEcfImposto> ObterPor(int[] codigosDaReducao);
    }
}
