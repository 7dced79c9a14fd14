/*
 * Provides extension helpers over sequences and strings: key-based duplicate checks and filtering
 * through a HashSet of projected keys, a first-match lookup that returns a projection, list
 * concatenation, digit extraction, grouping of rows into a header-to-lines dictionary, and
 * check-digit validation of CPF and CNPJ digit strings. No state is shared between calls.
 * IsNumeric relies on OnlyDigits, including its "0" fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace GaldeZa.DI.DCI
{
    public static class DCIExtensions
    {

        #region Função que verifica elementos distintos em uma lista
        /// <summary>
        /// Stops at the first key that HashSet.Add rejects, so an empty source returns true. Keys
        /// are compared with TOut's default equality comparer.
        /// </summary>
        public static bool AreAllDistinctBy<TSource, TOut>(this IEnumerable<TSource> source, Func<TSource, TOut> function)
        {
            var known = new HashSet<TOut>();

            foreach (var element in source)
            {
                if (!known.Add(function(element)))
                    return false;
            }

            return true;
        }
        #endregion

        #region Função que retorna elementos distintos em uma lista por uma propriedade
        /// <summary>
        /// Runs lazily through yield, with a fresh key set for each enumeration. The first element
        /// for each key is kept in source order, and later elements with that key are dropped.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TOut>(this IEnumerable<TSource> source, Func<TSource, TOut> function)
        {
            var known = new HashSet<TOut>();

            foreach (var element in source)
            {
                if (known.Add(function(element)))
                    yield return element;
            }
        }
        #endregion

        #region Função que encontra a primeira ou o primeiro padrão a partir de uma propriedade
        /// <summary>
        /// Returns the second delegate's projection of the first element that matches, not the
        /// element itself. An empty source or no match returns defaultValue.
        /// </summary>
        public static TOut FirstOrDefault<TSource, TOut>(this IEnumerable<TSource> source, Func<TSource, bool> function, Func<TSource, TOut> function2, TOut defaultValue = default)
        {
            foreach (var element in source)
            {
                if (function(element))
                    return function2(element);
            }

            return defaultValue;
        }

        #endregion

        #region Função que realiza a união de lista
        /// <summary>
        /// Keeps duplicates, unlike LINQ Union: the result is List1's items followed by List2's, in
        /// a new list, so neither input is modified.
        /// </summary>
        public static List<TSource> Union<TSource>(this List<TSource> List1, List<TSource> List2)
        {
            List<TSource> FinalList = new List<TSource>(List1);
            FinalList.AddRange(List2);

            return FinalList;
        }
        #endregion

        #region Função que retorna chave de acesso apenas com digitos
        public static string OnlyDigits(this string str)
        {
            var onlyDigits = new string(str.Where(c => char.IsDigit(c)).ToArray());

            // Input with no digits becomes "0", for example "abc" gives "0". char.IsDigit also
            // accepts non-ASCII decimal digits.
            return (onlyDigits == string.Empty) ? "0" : onlyDigits;
        }
        #endregion

        #region Função que verifica se um texto é numerico
        public static bool IsNumeric(this string str)
        {
            // "12a" reduces to "12" and returns false. An empty string becomes "0" through the
            // fallback, so it also returns false.
            return str.OnlyDigits().Equals(str);
        }
        #endregion

        #region Função que popula head e line em uma lista
        public static Dictionary<THead, List<TLine>> FillHeadAndLine<THeadLine, TGroupedBy, THead, TLine>(this IEnumerable<THeadLine> headLines, Func<THeadLine, TGroupedBy> groupHeadBy, Func<THeadLine, THead> fillHeadAction, Func<THeadLine, TLine> fillLineAction)
        {
            Dictionary<THead, List<TLine>> unions = new Dictionary<THead, List<TLine>>();

            foreach (var groupedRows in headLines.GroupBy(groupHeadBy))
            {
                var list = groupedRows.ToList();

                // GroupBy preserves first-seen order, and each head is built from the first row of
                // its group.
                var head = fillHeadAction(list.FirstOrDefault());

                List<TLine> lines = new List<TLine>();

                list.ForEach(line =>
                {
                    lines.Add(fillLineAction(line));
                });

                // Dictionary.Add throws ArgumentException if two groups produce equal heads.
                unions.Add(head, lines);
            }

            return unions;
        }

        #endregion

        #region CPF

        public static bool ValideCPF(this string CPF)
        {
            string CPFV = CPF.ToString();

            // Only exactly 11 ASCII digits pass, so a formatted value such as "123.456.789-09"
            // must be stripped first, for example with OnlyDigits.
            if (CPFV.Length != 11 || !CPFV.All(c => c >= '0' && c <= '9'))
                return false;

            int D1 = int.Parse(CPFV[0].ToString());
            int D2 = int.Parse(CPFV[1].ToString());
            int D3 = int.Parse(CPFV[2].ToString());
            int D4 = int.Parse(CPFV[3].ToString());
            int D5 = int.Parse(CPFV[4].ToString());
            int D6 = int.Parse(CPFV[5].ToString());
            int D7 = int.Parse(CPFV[6].ToString());
            int D8 = int.Parse(CPFV[7].ToString());
            int D9 = int.Parse(CPFV[8].ToString());

            // Weights run from 10 down to 2. For 111444777 the sum is 162, and 162 % 11 = 8, so
            // DG1 = 3.
            int Verificador1 = (D1 * 10) + (D2 * 9) + (D3 * 8) + (D4 * 7) + (D5 * 6) + (D6 * 5) + (D7 * 4) + (D8 * 3) + (D9 * 2);

            int Modulo = Verificador1 % 11;

            // A remainder of 0 or 1 gives 0, and any other remainder gives 11 minus it, a value
            // from 2 to 9.
            int DG1 = (Modulo < 2) ? 0 : 11 - (Modulo);

            // The second pass shifts the weights up by one and includes DG1 at weight 2. In the
            // example the sum is 204, and 204 % 11 = 6, so DG2 = 5, giving 11144477735.
            int Verificador2 = (D1 * 11) + (D2 * 10) + (D3 * 9) + (D4 * 8) + (D5 * 7) + (D6 * 6) + (D7 * 5) + (D8 * 4) + (D9 * 3) + (DG1 * 2);

            int Modulo2 = Verificador2 % 11;

            int DG2 = (Modulo2 < 2) ? 0 : 11 - (Modulo2);

            return (DG1 == int.Parse(CPFV[9].ToString()) && DG2 == int.Parse(CPFV[10].ToString()));
        }

        #endregion

        #region CNPJ

        public static bool ValideCNPJ(this string CNPJ)
        {
            string CNPJV = CNPJ.ToString();

            if (CNPJV.Length != 14 || !CNPJV.All(c => c >= '0' && c <= '9'))
                return false;

            int D1 = int.Parse(CNPJV[0].ToString());
            int D2 = int.Parse(CNPJV[1].ToString());
            int D3 = int.Parse(CNPJV[2].ToString());
            int D4 = int.Parse(CNPJV[3].ToString());
            int D5 = int.Parse(CNPJV[4].ToString());
            int D6 = int.Parse(CNPJV[5].ToString());
            int D7 = int.Parse(CNPJV[6].ToString());
            int D8 = int.Parse(CNPJV[7].ToString());
            int D9 = int.Parse(CNPJV[8].ToString());
            int D10 = int.Parse(CNPJV[9].ToString());
            int D11 = int.Parse(CNPJV[10].ToString());
            int D12 = int.Parse(CNPJV[11].ToString());

            // Weights over the first 12 digits are 5 down to 2, then 9 down to 2. Remainders below
            // 2 again give 0.
            int Verificador1 = (D1 * 5) + (D2 * 4) + (D3 * 3) + (D4 * 2) + (D5 * 9) + (D6 * 8) + (D7 * 7) + (D8 * 6) + (D9 * 5) + (D10 * 4) + (D11 * 3) + (D12 * 2);

            int Modulo = Verificador1 % 11;

            int DG1 = (Modulo < 2) ? 0 : 11 - (Modulo);

            // The weights shift by one position (6 down to 2, then 9 down to 2), and DG1 takes
            // weight 2.
            int Verificador2 = (D1 * 6) + (D2 * 5) + (D3 * 4) + (D4 * 3) + (D5 * 2) + (D6 * 9) + (D7 * 8) + (D8 * 7) + (D9 * 6) + (D10 * 5) + (D11 * 4) + (D12 * 3) + DG1 * 2;

            int Modulo2 = Verificador2 % 11;

            int DG2 = (Modulo2 < 2) ? 0 : 11 - (Modulo2);

            // Both computed digits must equal the 13th and 14th characters.
            return (DG1 == int.Parse(CNPJV[12].ToString()) && DG2 == int.Parse(CNPJV[13].ToString()));
        }

        #endregion
    }
}
