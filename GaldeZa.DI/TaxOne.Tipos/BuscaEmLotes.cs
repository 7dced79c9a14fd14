using System;
using System.Collections.Generic;
using System.Linq;

namespace TaxOne.Tipos.BuscaEmLotes
{
    /// <summary>O lote em curso: número da página (de 1) e tamanho.</summary>
    public class RequisicaoDeLote
    {
        public int Pagina { get; set; }
        public int Tamanho { get; set; }
    }

    public static class BuscaEmLotesExtentions
    {
        /// <summary>Entrega a lista em páginas de <paramref name="tamanho"/> itens, uma a uma, na ordem.</summary>
        public static void ProcessarEmLotes<T>(this IList<T> itens, int tamanho, Action<IEnumerable<T>, RequisicaoDeLote> processar)
        {
            for (int inicio = 0, pagina = 1; inicio < itens.Count; inicio += tamanho, pagina++)
                processar(itens.Skip(inicio).Take(tamanho), new RequisicaoDeLote { Pagina = pagina, Tamanho = tamanho });
        }
    }
}
