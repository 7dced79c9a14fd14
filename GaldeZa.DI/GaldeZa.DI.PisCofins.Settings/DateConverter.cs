/*
 * Parses ddMMyyyy text with invariant culture; text containing a hyphen yields default DateTime,
 * which equals DateTime.MinValue.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using FileHelpers;
    using System;
    using System.Linq;

    public class DateConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            if (from.Contains("-"))
                return new DateTime();

            return DateTime.ParseExact(from, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);

        }
    }
}
