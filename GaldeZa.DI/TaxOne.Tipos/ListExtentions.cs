using System;
using System.Collections.Generic;
using System.Linq;

namespace TaxOne.Tipos
{
    public static class ListExtentions
    {
        /// <summary>Uma nova lista com os mesmos elementos.</summary>
        public static List<T> Copy<T>(this List<T> lista) => new List<T>(lista);

        /// <summary>Os elementos que atendem à condição.</summary>
        public static List<T> ApenasCom<T>(this IEnumerable<T> elementos, Func<T, bool> condicao) => elementos.Where(condicao).ToList();

        /// <summary>Executa a ação em cada elemento, na ordem.</summary>
        public static void ForEach<T>(this IEnumerable<T> elementos, Action<T> acao)
        {
            foreach (var elemento in elementos)
                acao(elemento);
        }
    }
}
