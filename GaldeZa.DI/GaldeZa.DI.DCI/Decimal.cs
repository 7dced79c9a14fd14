/*
 * FileHelpers converter that formats a decimal with fixed counts of integer and fraction digits
 * and keeps the OnlyDigits result. It throws when that result is longer than size characters.
 */
using Obberel.DI;

namespace GaldeZa.DI.DCI
{
    using System;
    using System.Text;

    using FileHelpers;

    internal class DecimalConverter : ConverterBase
    {

        private int size, scale;

        public DecimalConverter(int size, int scale)
        {
            this.size = size;
            this.scale = scale;
        }

        public override object StringToField(string from)
        {
            return decimal.Parse(@from);
        }

        public override string FieldToString(object decimalNumber)
        {
            // With size 5 and scale 2 the format is 000.00, so 12.3 formats as 012.30, with the
            // separator set by the current culture, before OnlyDigits runs.
            string format = new StringBuilder().Append('0', this.size - this.scale).Append('.').Append('0', this.scale).ToString();
            string result = string.Format("{0:" + format + "}", decimalNumber).OnlyDigits();

            if (result.Length > this.size)
            {
                throw new Exception("Número em formato incorreto!");
            }
            return result;
        }
    }
}
