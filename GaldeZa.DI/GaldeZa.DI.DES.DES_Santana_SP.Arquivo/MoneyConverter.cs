using System;
using FileHelpers;

namespace GaldeZa.DI.DES.DES_Santana_SP.Arquivo
{
    /// <summary>
    /// FileHelpers converter for amounts held as cents: reading "1234" gives 12.34, and writing
    /// 12.345 gives "1234" because Math.Round halves to even.
    /// </summary>
    public class MoneyConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return Convert.ToDecimal(from) / 100.0m;
        }

        public override string FieldToString(object from)
        {
            return Math.Round((decimal)from * 100.0m).ToString();
        }
    }
}
