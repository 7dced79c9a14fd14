/*
 * Converts money fields held as whole cents: reading divides by 100, and writing multiplies by 100
 * and prints an invariant-culture integer.
 */
using FileHelpers;
using System;
using System.Linq;
using System.Globalization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    public class MoneyConverter : ConverterBase
    {

        #region Decimal Conversion

        private const int MDecimals = 2;
        private readonly decimal _divisor = (decimal)Math.Pow(10, MDecimals);

        /// <summary>
        /// Example: "12345" parses to 12345, and 12345 / 100 gives 123.45.
        /// </summary>
        public override Object StringToField(string from)
        {
            return Convert.ToDecimal(decimal.Parse(from) / _divisor);
        }

        public override string FieldToString(Object fieldValue)
        {
            // Convert.ToInt32 rounds any fraction left after scaling and throws past the Int32
            // range.
            return Convert.ToInt32(Convert.ToDecimal(fieldValue) * _divisor).ToString(CultureInfo.InvariantCulture);
        }

        #endregion Decimal Conversion
    }
}
