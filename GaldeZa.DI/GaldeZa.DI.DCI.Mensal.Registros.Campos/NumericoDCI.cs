/*
 * Formats a number as a zero-filled digit string of Length characters. When Scale is above zero,
 * there is no separator and the decimal places stay as trailing digits.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCI.Mensal.Registros.Campos
{
    public class NumericoDCI : Campo
    {
        public NumericoDCI(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsMandatory = isMandatory;
            this.IsFixed = isFixed;
            this.Scale = scale;
        }
        public override string ToString()
        {
            try
            {
                // Null, blank or zero values overwrite Value with Length zeros, so Length 3 gives
                // "000". A later call then reaches this branch again.
                if (Value == null ||
                    string.IsNullOrWhiteSpace(Value.ToString()) || Value.To<decimal>() == 0)
                {
                    Value = string.Empty;
                    for (int i = 0; i < Length; i++)
                    {
                        Value += "0";
                    }
                    return Value.ToString();
                }
                if (Scale > 0)
                {
                    // The pt-BR text has its comma removed and is zero-filled on the left. PadLeft
                    // never truncates, so a longer result overflows the width.
                    return (Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",", String.Empty).PadLeft(Length, '0'));
                }
                // Integer path: for example, 42 with Length 5 gives "00042".
                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception e)
            {
                // Any conversion failure is rethrown with the field name, keeping the original as
                // the inner exception.
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }


    }

}
