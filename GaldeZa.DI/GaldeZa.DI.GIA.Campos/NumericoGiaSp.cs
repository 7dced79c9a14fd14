/*
 * Renders a number zero-padded on the left to Length, treating null or blank as 0. Any failure is
 * wrapped in a FormatException named after the field.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoGiaSp : Campo
    {

        public NumericoGiaSp(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                if (Value == null || String.IsNullOrWhiteSpace(Value.ToString()))
                    Value = 0;

                // With Scale above 0 the value is formatted in pt-BR and its comma dropped, making
                // the decimals implied: "12,50" becomes "1250", or "001250" at Length 6.
                if (Scale > 0)
                    return Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",", "").PadLeft(Length, '0');

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception ex)
            {
                throw new FormatException(String.Format("Erro no campo {0}", Name), ex);
            }
        }
    }
}
