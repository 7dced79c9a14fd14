/*
 * Formats a numeric DES-IF field as a fixed-width string of digits padded with zeros on the left.
 * A null or blank value is written as zero, and an integer is padded to Length. A value with a
 * Scale is formatted to that many decimals and has its comma removed before padding, so if the
 * scaled text is 12,50 and Length is 8 the result is 00001250. Any conversion error is rethrown
 * with the field's Name.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class NumericoDesIf : Campo
    {
        public NumericoDesIf(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                {
                    // Zero is assigned to Value itself, so the field still holds 0 after this
                    // call.
                    Value = 0;
                }

                if (Scale > 0)
                {
                    return Value.To<decimal>().ParseToString(Scale)
                        .RemoveCharacter(",", "").PadLeft(Length, '0');
                }

                // PadLeft never truncates, so a number with more digits than Length is written in
                // full.
                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception e)
            {
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }
    }
}
