/*
 * Resolves a revenue code's periodicity from the DCTF code table and turns a period date into a
 * two-digit month or quarter string. GetMesPeridiocidade takes a periodicity string of the kind
 * GetPeriodicidade returns and uses it to choose between month and quarter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Settings;

namespace GaldeZa.DI.DCTF.Layout
{
    public class DctfHelper
    {
        /// <summary>
        ///     Recupera a periodicidade da receita
        /// </summary>
        /// <param name="receita"></param>
        public static string GetPeriodicidade(string receita)
        {
            // An empty code returns "" with no query; null is not equal to "" and goes on to the
            // query.
            if (receita == "")
            {
                return "";
            }

            var periodicidade = DBGaldeZa.GetAll<TabelaCodigosDctf>(new KeyValuePair<string, object>(TabelaCodigosDctf.FieldsName.Codigo, receita)).FirstOrDefault();

            if (periodicidade != null)
            {
                return periodicidade.Periodicidade;
            }

            // With no matching row the default is Mensal, so an unknown code yields a month, not a
            // quarter.
            return Constantes.Mensal;
        }

        /// <summary>
        /// Obtem Mês da Receita para as 56xx e 57xx
        /// </summary>
        /// <param name="peridiocidade"></param>
        /// <param name="periodoApuracao"></param>
        /// <returns></returns>
        public static string GetMesPeridiocidade(string peridiocidade, DateTime periodoApuracao)
        {
            var mes = string.Empty;
            if (peridiocidade == Constantes.Mensal || peridiocidade == Constantes.Diaria || peridiocidade == Constantes.Decendial)
            {
                mes = periodoApuracao.ToString("MM");

                return mes;
            }

            // Every other value, including Trimestral, Quinzenal, "" and null, gets the quarter; a
            // Trimestral period in August returns "03".
            mes = GetQuarter(periodoApuracao);
            return mes;
        }

        /// <summary>
        /// Identifica o Trimestre da data
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static string GetQuarter(DateTime dateTime)
        {
            // Months 1–3 give "01", 4–6 "02", 7–9 "03" and 10–12 "04"; May gives "02".
            if (dateTime.Month <= 3)
            { return "01"; }
            else if (dateTime.Month <= 6)
            { return "02"; }
            else if (dateTime.Month <= 9)
            { return "03"; }

            return "04";
        }
    }
}
