/*
 * A FileHelpers field converter that writes decimal fields as text with exactly two decimals in
 * pt-BR formatting and parses text fields into decimals with invariant-culture rules.
 */
using FileHelpers;
using System.Globalization;

namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    public class FormatadorValorDecimal : ConverterBase
    {
        /// <summary>
        /// The unboxing cast throws if the boxed value is not a decimal, including null; pt-BR uses
        /// a comma separator, so 1234.5m becomes "1234,50" (the "0.00" format adds no grouping).
        /// </summary>
        public override string FieldToString(object fieldValue) =>
            ((decimal)fieldValue).ToString("0.00", new CultureInfo("pt-BR"));

        /// <summary>
        /// Invariant culture expects "." as the decimal separator, so "1234.50" parses to 1234.5m.
        /// </summary>
        public override object StringToField(string from) =>
            decimal.Parse(from, CultureInfo.InvariantCulture);
    }
}
