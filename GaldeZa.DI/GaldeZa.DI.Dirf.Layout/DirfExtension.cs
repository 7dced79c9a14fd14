/*
 * Helpers for DIRF output: TrueOrFalse renders a bool as "S" or "N", and the two filters split
 * movements by whether their CodigoReceita is in the given list, so with no codes passed the first
 * yields nothing and the second yields every movement.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout
{
    public static class DirfExtension
    {
        public static string TrueOrFalse(this bool pValue) => pValue ? "S" : "N";

        public static IEnumerable<MovimentoDirf> SomenteReceitasExterior(this IEnumerable<MovimentoDirf> movimentos, params string[] receitas)
        {
            return movimentos.Where(c => receitas.Contains(c.CodigoReceita));
        }

        public static IEnumerable<MovimentoDirf> SomenteSemReceitasExterior(this IEnumerable<MovimentoDirf> movimentos, params string[] receitas)
        {
            return movimentos.Where(c => !receitas.Contains(c.CodigoReceita));
        }
    }

}
