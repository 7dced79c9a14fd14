/*
 * Reads index text with eight implied decimals. A comma becomes a point first, and text without
 * one is divided by 10^8, so "12345678" becomes 0.12345678 while "0,5" stays 0.5. Writing
 * multiplies back and converts to Int32, so values from about 21.47 upward overflow.
 */
using System;
using System.Globalization;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    public class IndiceConverter : ConverterBase
    {
        private const int MDecimals = 8;
        private readonly decimal _divisor = (decimal)Math.Pow(10, MDecimals);

        public override object StringToField(string from)
        {
            from = from.Replace(',', '.');
            var value = decimal.Parse(from, CultureInfo.InvariantCulture);
            return from.IndexOf('.') >= 0 ? value : Convert.ToDecimal(value / _divisor);
        }

        public override string FieldToString(object fieldValue)
        {
            return Convert.ToInt32(Convert.ToDecimal(fieldValue) * _divisor).ToString(CultureInfo.InvariantCulture);
        }
    }
}
