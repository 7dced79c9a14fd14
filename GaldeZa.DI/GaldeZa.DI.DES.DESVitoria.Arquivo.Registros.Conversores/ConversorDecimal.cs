/*
 * Converts decimal fields of the export records: writing pads to the scale set in the field
 * attribute and uses a comma separator, while reading parses with the current culture.
 */
using System;
using System.Text;
using FileHelpers;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros.Conversores
{
    public class ConversorDecimal : ConverterBase
    {
        private readonly int scale;

        public ConversorDecimal(int scale)
        {
            this.scale = scale;
        }

        public override object StringToField(string from)
        {
            return decimal.Parse(from);
        }

        public override string FieldToString(object decimalNumber)
        {
            // With scale 2 the mask is "0.00", so 1234.5 is written as "1234,50", with no
            // thousands grouping.
            string mask = new StringBuilder().Append('0').Append('.')
                .Append('0', this.scale).ToString();
            return string.Format("{0:" + mask + "}", decimalNumber).Replace(".", ",");
        }
    }
}
