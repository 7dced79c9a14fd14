/*
 * Formats a numeric string as invariant fixed-point text with the requested decimals, and yields
 * zero for blank or unparsable input.
 */
using System;
using System.Globalization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Extentions
{
    public static class ParseToStringExtensions
    {
        public static string ParseToString(this string pValue, int pDecimalPlaces)
        {
            if (string.IsNullOrWhiteSpace(pValue))
                return decimal.Zero.ToString($"F{pDecimalPlaces}", CultureInfo.InvariantCulture);

            // Commas become dots, so "1,5" with two places gives "1.50". "1.234,5" becomes
            // "1.234.5", which fails to parse and gives zero.
            if (!decimal.TryParse(pValue.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal decimalValue))
                return decimal.Zero.ToString($"F{pDecimalPlaces}", CultureInfo.InvariantCulture);

            return decimalValue.ToString($"F{pDecimalPlaces}", CultureInfo.InvariantCulture);
        }
    }
}
