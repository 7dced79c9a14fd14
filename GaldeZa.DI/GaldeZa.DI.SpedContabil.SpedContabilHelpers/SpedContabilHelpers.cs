/*
 * Extension helpers used by the period validation. They get the last day of a year, check that a
 * year string is all digits, join error messages into a numbered list, and parse a day/month/year
 * date string.
 */
using System;
using System.Collections.Generic;
using Obberel.Framework;

namespace GaldeZa.DI.SpedContabil.SpedContabilHelpers
{
    public static class SpedContabilHelpers
    {
        public static DateTime ObterUltimoDiaDoAno(this int ano) => new DateTime(ano, 1, 1).LastDayOfYear();

        /// <summary>
        /// Returns false on null or empty. Otherwise every character must pass char.IsDigit, which
        /// also accepts non-ASCII Unicode decimal digits.
        /// </summary>
        public static bool AnoNumerico(this string parametroAno)
        {
            if (string.IsNullOrEmpty(parametroAno))
                return false;

            var @string = parametroAno;
            for (var i = 0; i < @string.Length; i++)
            {
                if (!char.IsDigit(@string[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Starts with a header line, then adds "\n1 - ...", "\n2 - ..." in dictionary order using
        /// the values only. An empty dictionary yields just the header.
        /// </summary>
        public static string FormatarMensagensDeErros(this Dictionary<string, string> erros)
        {
            var erroFormatado = "Erros Identificados!";
            var contador = 1.To<decimal>();
            foreach (var erro in erros)
            {
                erroFormatado += string.Format("\n{0} - {1}", contador, erro.Value);
                contador++;
            }

            return erroFormatado;
        }


        /// <summary>
        /// Keeps only the text before the first space and reads it as day/month/year. "15/03/2023
        /// 10:00" gives 15 March 2023. Text without exactly three slash-separated parts, such as
        /// "2023-03-15", returns new DateTime(), which is DateTime.MinValue.
        /// </summary>
        public static DateTime ExtrairData(this string @field)
        {
            var data = @field.Split(' ')[0];

            var partesData = data.Split('/');
            if (partesData.Length != 3) return new DateTime();

            return new DateTime(partesData[2].To<int>(), partesData[1].To<int>(), partesData[0].To<int>());
        }
    }
}
