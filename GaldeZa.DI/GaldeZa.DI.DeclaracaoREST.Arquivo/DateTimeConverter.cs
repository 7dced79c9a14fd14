/*
 * Converts dates to and from the eight-character yyyyMMdd text used in REST files, mapping blanks
 * to DateTime.MinValue when reading and MinValue or null to eight spaces when writing, so unset
 * dates survive a round trip.
 */
using FileHelpers;
using System;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo
{
    public class DateTimeConverter : ConverterBase
    {
        private int _size;

        public DateTimeConverter()
        {
            _size = 8;
        }
        public override object StringToField(string from)
        {
            if (string.IsNullOrWhiteSpace(from))
            {
                return DateTime.MinValue;
            }
            // Parsing uses the invariant culture and the exact pattern, so any other layout throws
            // a FormatException.
            return DateTime.ParseExact(from.Trim(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override string FieldToString(object from)
        {
            if (from == null)
            {
                return string.Empty.PadLeft(_size, ' ');
            }

            var valorData = Convert.ToDateTime(from);

            if (valorData != DateTime.MinValue)
            {
                return valorData.ToString("yyyyMMdd").PadLeft(_size, ' ');
            }
            return string.Empty.PadLeft(_size, ' ');
        }
    }
}
