using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    /// <summary>
    /// Conjunto de métodos utilitários para aplicar filtros comuns em coleções de objetos DIMOB.
    /// </summary>
    public static class ExtenssoesDaDimob
    {
        /// <summary>
        /// Obtém apenas os itens que NÃO estão marcados como removidos (StateRecord != Deleted).
        /// Útil para evitar exibir registros inativos.
        /// </summary>
        /// <param name="lista">Coleção de DimobIncorporacao.</param>
        /// <returns>Registros ativos (não removidos).</returns>
        public static IEnumerable<DimobIncorporacao> SomenteNaoRemoviveis(this IEnumerable<DimobIncorporacao> lista)
        {
            // Where is deferred, so the StateRecord test runs when the result is enumerated, not
            // when this method returns. Records marked Deleted in between are also skipped. A null
            // list throws ArgumentNullException.
            return lista.Where(c => c.StateRecord != eState.Deleted);
        }

        /// <summary>
        /// Obtém apenas os itens que NÃO estão marcados como removidos (StateRecord != Deleted).
        /// Útil para evitar exibir registros inativos de intermediação.
        /// </summary>
        /// <param name="lista">Coleção de DimobIntermediacao.</param>
        /// <returns>Registros ativos (não removidos).</returns>
        public static IEnumerable<DimobIntermediacao> SomenteNaoRemoviveis(this IEnumerable<DimobIntermediacao> lista)
        {
            return lista.Where(c => c.StateRecord != eState.Deleted);
        }

        /// <summary>
        /// Obtém apenas os itens que NÃO estão marcados como removidos (StateRecord != Deleted).
        /// Útil para evitar exibir registros inativos de locação.
        /// </summary>
        /// <param name="lista">Coleção de DimobLocacao.</param>
        /// <returns>Registros ativos (não removidos).</returns>
        public static IEnumerable<DimobLocacao> SomenteNaoRemoviveis(this IEnumerable<DimobLocacao> lista)
        {
            return lista.Where(c => c.StateRecord != eState.Deleted);
        }

        /// <summary>
        /// Ordena os itens de locação pelo mês da data de lançamento (Jan→Dez).
        /// </summary>
        /// <param name="lista">Coleção de DimobLocacao.</param>
        /// <returns>Itens ordenados pelo mês.</returns>
        public static IEnumerable<DimobLocacao> OrdenadoPeloMes(this IEnumerable<DimobLocacao> lista)
        {
            // Only the month is compared, so January of one year sorts next to January of another.
            // OrderBy is stable, so records with the same month keep their incoming order.
            return lista.OrderBy(x => x.DataDoLancamento.Month);
        }

        /// <summary>
        /// Remove caracteres de formatação de CPF/CNPJ, como pontos, barras e hífens.
        /// Útil para armazenar o documento apenas com dígitos.
        /// </summary>
        /// <param name="cpfCnpj">CPF ou CNPJ possivelmente formatado (ex.: 000.000.000-00 ou 00.000.000/0001-00).</param>
        /// <returns>String apenas com os dígitos do CPF/CNPJ, ou o valor original se nulo/vazio.</returns>
        public static string RemoverCaracteresDoCpfCnpj(this string cpfCnpj)
        {
            // Se vier nulo ou vazio, retorna como está para evitar exceções em chamadas subsequentes.
            if (string.IsNullOrEmpty(cpfCnpj))
            {
                return cpfCnpj;
            }

            // Remove os separadores comuns: '-', '.', '/' deixando apenas os números.
            return cpfCnpj
                .RemoveCharacter("-", "")
                .RemoveCharacter(".", "")
                .RemoveCharacter("/", "");
        }
    }
}
