/*
 * Formats a numeric field as digits left-padded with zeros to Length. When Scale is set, the
 * decimal separator is dropped so the decimals are implied.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoDifTo : Campo
    {
        public NumericoDifTo(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                // Null or blank text is stored back into Value as 0, so the field then reads as
                // zero.
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                    Value = 0;

                if (Scale > 0)
                    return Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",").PadLeft(Length, '0');

                // Convert.ToInt64 rounds any fraction instead of truncating it; 42 with Length 5
                // gives "00042".
                var ret4 = Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
                return ret4;
            }
            catch (Exception ex)
            {
                // Any conversion failure surfaces as a FormatException naming the field, with the
                // original error kept as the inner exception.
                throw new FormatException(string.Format("Erro no campo {0}", Name), ex);
            }
        }
    }
}
