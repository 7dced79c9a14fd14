using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TaxOne.Tipos
{
    /// <summary>Executa uma ação sobre cada elemento de uma coleção, em paralelo ou em sequência.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Executa a ação para cada elemento (em paralelo quando <paramref name="paralelo"/>) e devolve os elementos.</summary>
        public static IEnumerable<T> ProgressoParalelo<T>(this IEnumerable<T> elementos, Action<T> action, bool paralelo)
        {
            var lista = elementos.ToList();
            if (paralelo)
            {
                Parallel.ForEach(lista, action);
            }
            else
            {
                lista.ForEach(action);
            }

            return lista;
        }
    }
}
