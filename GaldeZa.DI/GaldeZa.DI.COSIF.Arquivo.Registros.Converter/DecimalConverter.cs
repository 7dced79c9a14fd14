/*
 * Writes a decimal with fixed counts of integer and fractional digits, capped at a maximum width,
 * and reads text back with decimal.Parse.
 */
using FileHelpers;
using System;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.COSIF.Arquivo.Registros.Converter
{
    public class DecimalConverter : ConverterBase
    {
        public DecimalConverter(int size, int scale)
        {
            this.size = size;
            this.scale = scale;
        }

        int size;
        int scale;

        public override object StringToField(string from)
        {
            return decimal.Parse(from);
        }

        public override string FieldToString(object decimalNumber)
        {
            // The pattern has size minus scale integer zeros and scale fractional zeros, so size 5
            // and scale 2 give 000.00, which formats 12.5 as 012.50.
            var strFormat = new StringBuilder().Append('0', size - scale).Append('.').Append('0', scale).ToString();
            string s = string.Format("{0:" + strFormat + "}", decimalNumber).NoSimbols().Replace(",", "");
            // Output that is too long throws rather than being cut.
            if (s.Length > size)
                throw new Exception("Número em formato incorreto!");
            return s;
        }
    }
}
