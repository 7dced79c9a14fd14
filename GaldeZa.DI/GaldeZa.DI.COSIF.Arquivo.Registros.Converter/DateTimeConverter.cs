/*
 * Writes a date as six characters, the month and then the four-digit year, for a fixed-width
 * field, and hands read text back unchanged.
 */
using FileHelpers;
using System;

namespace GaldeZa.DI.COSIF.Arquivo.Registros.Converter
{
    public class DateTimeConverter : ConverterBase
    {
        public DateTimeConverter()
        {
            _size = 6;
        }

        private int _size;

        public override object StringToField(string from)
        {
            return from;
        }

        public override string FieldToString(object from)
        {
            // A null value becomes six spaces.
            if (from == null)
                return string.Empty.PadLeft(_size, ' ');
            else
                return Convert.ToDateTime(from).ToString("MMyyyy").PadLeft(_size, ' ');
        }
    }
}
