using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>Filtros dos movimentos que os registros da DAC aplicam: UF do participante e CST do ICMS.</summary>
    public static class MovimentoExtentionsDac
    {
        public static IEnumerable<Movimento> SomenteEstados(this IEnumerable<Movimento> movimentos, params string[] estados) =>
            movimentos.Where(c => estados.Contains(c.Estado));

        public static IEnumerable<Movimento> SomenteComCstIcms(this IEnumerable<Movimento> movimentos, params string[] csts) =>
            movimentos.Where(c => csts.Contains(c.CstIcms));
    }
}
