using System;
using FileHelpers;

namespace GaldeZa.DI.DES_BH.Registros
{
    public class DecimalConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            // Text carries two implied decimal places, so "12345" reads as 123.45.
            return Convert.ToDecimal(Decimal.Parse(from) / 100);
        }

        public override string FieldToString(object fieldValue)
        {
            return String.Format("{0:0.00}", (decimal)fieldValue).Replace(",", ".");
        }
    }
}
