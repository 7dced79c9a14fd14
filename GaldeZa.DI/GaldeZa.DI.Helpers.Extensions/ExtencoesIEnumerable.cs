/*
 * Groups a sequence by the string values of properties named at run time, read through reflection
 * from each item's actual type. AgruparPor checks its inputs and hands a key selector to GroupBy.
 * ObterChavesParaAgrupar turns the listed property values into one key object, either a single
 * string or a tuple, so items whose values are all equal fall into the same group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.Helpers.Extensions
{
    public static class ExtencoesIEnumerable
    {
        public static IEnumerable<IGrouping<object, object>> AgruparPor<T>(this IEnumerable<T> colecao, IEnumerable<string> chaves)
        {
            // Rejects a null or empty collection or key list before any grouping is set up.
            if (colecao.IsZeroOrNull() || chaves.IsZeroOrNull())
            {
                throw new ArgumentException();
            }

            // GroupBy is deferred, so an exception from ObterChavesParaAgrupar surfaces only when
            // the result is enumerated.
            return (IEnumerable<IGrouping<object, object>>)colecao.GroupBy(x => x.ObterChavesParaAgrupar(chaves));
        }
        static object ObterChavesParaAgrupar<T>(this T item, IEnumerable<string> chaves)
        {
            // Each value is cast to string, so a named property of another type throws
            // InvalidCastException, while a name with no matching property yields a null element.
            var propriedadesComValores = chaves.Select(prop => (string)item.GetType().GetProperty(prop)?.GetValue(item))
                                                .ToArray();

            // The shape of the key follows the number of names, and more than seven names reach
            // the default case and throw. Example: keys "A" and "B" with values "x" and "y" give
            // ("x", "y"), which equals any other ("x", "y") because value tuples compare by value.
            switch (propriedadesComValores.Count())
            {
                case 1:
                    return propriedadesComValores[0];

                case 2:
                    return (propriedadesComValores[0], propriedadesComValores[1]);

                case 3:
                    return (propriedadesComValores[0], propriedadesComValores[1], propriedadesComValores[2]);

                // Four keys give a nested tuple (a, b, (c, d)); it still compares by value, so
                // grouping behaves the same.
                case 4:
                    return (propriedadesComValores[0], propriedadesComValores[1],
                        (propriedadesComValores[2], propriedadesComValores[3]));

                case 5:
                    return (propriedadesComValores[0], propriedadesComValores[1], propriedadesComValores[2],
                        propriedadesComValores[3], propriedadesComValores[4]);

                case 6:
                    return (propriedadesComValores[0], propriedadesComValores[1], propriedadesComValores[2],
                        propriedadesComValores[3], propriedadesComValores[4], propriedadesComValores[5]);

                case 7:
                    return (propriedadesComValores[0], propriedadesComValores[1], propriedadesComValores[2],
                        propriedadesComValores[3], propriedadesComValores[4], propriedadesComValores[5],
                        propriedadesComValores[6]);

                default:
                    throw new ArgumentException();
            }
        }
    }
}
