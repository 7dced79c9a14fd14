/*
 * Splits a list of Contabilista by CodigoFuncao into entries with code 900 and all other entries.
 * Both results are lazy Where queries over the passed list, so later changes to the list show up
 * when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped.Extentions
{
    public static class ContabilistaExtentions
    {
        public static IEnumerable<Contabilista> ObterSomenteContadores(this List<Contabilista> contadores)
        {
            var contador900 = contadores.Where(c => c.CodigoFuncao == 900);
            return contador900;
        }
        public static IEnumerable<Contabilista> ObterSomenteNaoContadores(this List<Contabilista> contadores)
        {
            var desconsiderar = contadores.Where(c => c.CodigoFuncao != 900);

            return desconsiderar;
        }
    }
}
