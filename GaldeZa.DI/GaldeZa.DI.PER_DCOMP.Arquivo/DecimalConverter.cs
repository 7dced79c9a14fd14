/*
 * Turns decimals into fixed-width digit strings with an implied decimal point, and back, using a
 * total width and a scale.
 */
using System;
using System.Text;
using FileHelpers;
using TaxOne.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Arquivo
{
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
            // Reading divides by 10^scale, so "12345" with scale 2 gives 123.45.
            return decimal.Parse(from) / (decimal)Math.Pow(10, scale);
        }

        public override string FieldToString(object decimalNumber)
        {
            // With size 14 and scale 2 the pattern is 12 zeros, a point and 2 zeros, so 1234.5
            // formats as 000000001234.50. Where the decimal separator is a comma, the Replace
            // drops it and gives the 14-character 00000000123450.
            var decimalFormat = new StringBuilder().Append('0', size - scale).Append('.').Append('0', scale).ToString();
            
            var result = string.Format("{0:" + decimalFormat + "}", decimalNumber)
                               .NoSimbols()
                               .Replace(",", "");

            if (result.Length > size)
                throw new Exception("Número em formato incorreto!");

            return result;
        }
    }
}
