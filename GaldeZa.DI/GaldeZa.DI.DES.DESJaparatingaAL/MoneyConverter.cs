/*
 * Converts money text in cents to decimal by dividing by 100, and back by multiplying by 100 and
 * rounding: "12345" ↔ 123.45.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.DES.DESJaparatingaAL
{
    public class ConvertDinheiroJaparatinga : ConverterBase
    {
        public override object StringToField(string from)
        {
            return (Convert.ToDecimal(from)/(decimal) 100.00);
        }

        public override string FieldToString(object from)
        {
            return (Math.Round((decimal)from*(decimal) 100.00)).ToString();
        }
    }
}
