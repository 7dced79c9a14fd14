/*
 * Registers inventory child records with their parent and writes each child's output.
 * AppendRegistroInventarioFilho links a child in two ways: through the parent's own RegistroFilhos
 * list and through the generic AppendRegistroFilho registration. Append then walks that list so
 * each child writes itself into the shared string builder.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.SefII
{
    public static class SefExtentions
    {
        /// <summary>
        /// Creates RegistroFilhos on first use, so a parent needs no list before its first child.
        /// </summary>
        public static void AppendRegistroInventarioFilho(this IRegistroPaiInventario registroPai, IRegistroFilhoInventario registroMovimentoFilho)
        {
            if(registroPai.RegistroFilhos == null)
            {
                registroPai.RegistroFilhos = new List<IRegistroFilhoInventario>();
            }

            registroPai.RegistroFilhos.Add(registroMovimentoFilho);
            // Runs after the typed list is updated, so the child ends up both in RegistroFilhos
            // and in the general registration that AppendRegistroFilho performs.
            registroPai.AppendRegistroFilho(registroMovimentoFilho);
        }

        public static void Append(this IList<IRegistroFilhoInventario> registroFilhos, IStringBuilder stringBuilder, IEnumerable<InventarioFiscalItem> movimentos)
        {
            // A parent with no children writes nothing, and movimentos is never enumerated.
            if (registroFilhos == null) return;

            // Builds the list once, so every child receives the same items and a lazy source is
            // read only one time; a null movimentos throws here.
            var movimentosEnumerable = movimentos.ToList();
            foreach (var registroFilho in registroFilhos)
            {
                registroFilho.Append(stringBuilder, movimentosEnumerable);
            }
        }
    }
}
