/*
 * Converts fixed-width digit text to decimals and back, using a set count of implied decimal
 * places instead of a separator.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros.Conversores
{
    public class ConversorDecimal : FileHelpers.ConverterBase
    {
        private int scale;

        public ConversorDecimal(int scale)
        {
            this.scale = scale;
        }

        public override object StringToField(string from)
        {
            // With scale 2, "00150" parses to 150 and is divided by 100, giving 1.50.
            return Decimal.Parse(from) / (decimal)Math.Pow(10, this.scale);
        }

        public override string FieldToString(object decimalNumber)
        {
            var mask = new StringBuilder().Append('0').Append('.').Append('0', this.scale).ToString();
            // With scale 2, 1.5 formats as "1.50", and dropping the dot yields "150".
            return String.Format(CultureInfo.InvariantCulture, "{0:" + mask + "}", decimalNumber).Replace(".", "");
        }
    }
}
