using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Repositories
{
    /// <summary>Naturezas da operação dos estabelecimentos (registro 0400); a implementação é NaturezaRepository.</summary>
    public interface INaturezaRepository
    {
        List<Natureza> GetAll(params int[] estabelecimento);
    }
}
