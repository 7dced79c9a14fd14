using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>Filtros do movimento que os anexos da GIA-RS usam.</summary>
    public static class GiaRsMovimentoExtentions
    {
        /// <summary>As saídas do movimento que a GIA-RS declara.</summary>
        public static IEnumerable<Movimento> SomenteSaidasGiaRs(this IEnumerable<Movimento> movimentos) => movimentos.SomenteSaidas();
    }
}
