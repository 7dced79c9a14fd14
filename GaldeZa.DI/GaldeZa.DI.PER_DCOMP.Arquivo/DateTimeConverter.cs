/*
 * Converts dates to and from the 8-character ddMMyyyy form used in the R13 layout, with the width
 * fixed at 8 by the constructor.
 */
using System;
using TaxOne.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Arquivo
{
    public class DateTimeConverter : FileHelpers.ConverterBase
    {
        private int _size;

        public DateTimeConverter()
            : base()
        {
            _size = 8;
        }

        public override object StringToField(string from)
        {
            // A blank or whitespace field reads as DateTime.MinValue instead of failing the parse.
            if (string.IsNullOrWhiteSpace(from))
            {
                return DateTime.MinValue;
            }
            return DateTime.ParseExact(from.Trim(), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override string FieldToString(object from)
        {
            if (@from == null)
            {
                // A null value is written as 8 spaces, which keeps the later columns in place.
                return string.Empty.PadLeft(_size, ' ');
            }
            var result = Convert.ToDateTime(@from)
                                .ToString("ddMMyyyy")
                                .PadLeft(_size, ' ');

            return result;
        }
    }
}
