/*
 * Writes decimals as a fixed count of digits with an implied decimal point and reads them back by
 * dividing by ten to the power of the scale; a value that needs more digits than the size throws.
 */
using FileHelpers;
using System;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo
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
            return decimal.Parse(from) / (decimal)Math.Pow(10, scale);
        }

        public override string FieldToString(object decimalNumber)
        {
            // For size 13 and scale 2 this builds "00000000000.00", so the number is zero-filled
            // to 11 integer digits and rounded to 2 decimals.
            string formatString = new StringBuilder()
                                        .Append('0', size - scale)
                                        .Append('.')
                                        .Append('0', scale)
                                        .ToString();

            string numeroFormatado = string.Format("{0:" + formatString + "}", decimalNumber);
            string apenasNumeros = numeroFormatado.NoSimbols().Replace(",", "");
            if (apenasNumeros.Length > size) throw new Exception("Número em formato incorreto!");
            return apenasNumeros;
        }
    }
}
