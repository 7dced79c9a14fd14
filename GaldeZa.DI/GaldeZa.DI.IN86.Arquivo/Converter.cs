/*
 * Fixed-width FileHelpers converters: each one turns a field into text of a set size when writing,
 * and turns that text back into the field when reading. Numbers are padded with zeros, text with
 * spaces, and decimals are stored with implied decimal places.
 */
using FileHelpers;
using System;
using GaldeZa.Tipos;

namespace GaldeZa.DI.IN86.Arquivo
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
                // A blank column reads as DateTime.MinValue, which FieldToString turns back into 8
                // spaces, so empty dates survive a round trip.
                return DateTime.MinValue;
            }
            return DateTime.ParseExact(from.Trim(), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override string FieldToString(object from)
        {
            if (from == null)
                return string.Empty.PadLeft(_size, ' ');

            var data = Convert.ToDateTime(from);
            if (data != DateTime.MinValue)
            {
                return data.ToString("ddMMyyyy").PadLeft(_size, ' ');
            }
            return string.Empty.PadLeft(_size, ' ');
        }
    }

    public class DecimalConverter : ConverterBase
    {
        private int size;
        private int scale;

        public DecimalConverter(int size, int scale)
        {
            this.size = size;
            this.scale = scale;
        }

        public override object StringToField(string from)
        {
            // Restores the implied decimals. With scale 2, 00000000000012345 parses to 12345 and
            // is divided by 100 to give 123.45.
            return decimal.Parse(from) / (decimal)Math.Pow(10, scale);
        }

        public override string FieldToString(object decimalNumber)
        {
            // For size 17 and scale 2, the pattern is 15 zeros, a dot and 2 zeros. Values are
            // zero-padded and rounded to scale decimals.
            var format = $"{new System.Text.StringBuilder().Append('0', size - scale).Append( '.' ).Append( '0', scale )}";

            var numero = string.Format( $"{{0:{format}}}", decimalNumber).NoSimbols().Replace(",", "");

            // A number with more integer digits than size minus scale makes the text too long and
            // stops the write with an exception.
            if (numero.Length > this.size)
                throw new Exception("Número em formato incorreto!");

            return numero;
        }
    }

    public class IntConverter : ConverterBase
    {
        private int _size;

        public IntConverter(int size)
        {
            _size = size;
        }

        public override object StringToField(string from)
        {
            return int.Parse(from);
        }

        public override string FieldToString(object from)
        {
            // Pads with leading zeros to _size. For example, 7 with size 3 becomes 007.
            return from.ToString().PadLeft(_size, '0');
        }
    }

    public class StringConverter : ConverterBase
    {
        private int _size;

        public StringConverter(int size)
        {
            _size = size;
        }

        public override object StringToField(string from)
        {
            return from;
        }

        public override string FieldToString(object from)
        {
            // Right-aligns with leading spaces. For example, AB with size 5 becomes three spaces
            // followed by AB.
            return from.ToString().PadLeft(_size, ' ').MaxLength(_size);
        }
    }
}
