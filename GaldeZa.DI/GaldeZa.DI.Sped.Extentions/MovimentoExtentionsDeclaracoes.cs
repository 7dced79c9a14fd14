using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>Filtros dos movimentos que os registros da DAC, da DES de Barueri e da GIA-RJ aplicam.</summary>
    public static class MovimentoExtentionsDeclaracoes
    {
        public static IEnumerable<Movimento> SomenteEstados(this IEnumerable<Movimento> movimentos, params string[] estados) =>
            movimentos.Where(c => estados.Contains(c.Estado));

        /// <summary>Os serviços com base de cálculo do ISS.</summary>
        public static IEnumerable<Movimento> SomenteValorBaseISS(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.ValorBaseIss > 0);

        /// <summary>Os destinados à Zona Franca de Manaus e às áreas de livre comércio, com a inscrição na SUFRAMA.</summary>
        public static IEnumerable<Movimento> SomenteZonaFrancaComRegistro(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IsZonaFrancaManaus() && !string.IsNullOrWhiteSpace(c.Suframa));
    }
}
