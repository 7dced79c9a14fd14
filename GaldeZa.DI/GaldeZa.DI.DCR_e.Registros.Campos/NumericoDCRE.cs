/*
 * Formats a number as a column left-padded with zeros to Length. Scaled values take pt-BR
 * formatting with the comma handed to RemoveCharacter, and whole values go through Int64.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    public class NumericoDCRE : Campo
    {
        public NumericoDCRE(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                // Null, blank or zero all become Length zeros, e.g. "0000" for Length 4, and Value
                // is overwritten with that string.
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()) || Value.To<decimal>() == 0)
                {
                    Value = string.Empty;
                    for (int i = 0; i < Length; i++)
                    {
                        Value += "0";
                    }
                    return Value.ToString();
                }

                // With Scale 0, Convert.ToInt64 rounds a decimal half to even, so 2.5 becomes
                // "002" at Length 3. PadLeft never truncates, so longer numbers run past the
                // width.
                return Scale > 0
                    ? Value.To<decimal>()
                        .ParseToString((int)Scale, "pt-BR")
                        .RemoveCharacter(",", "")
                        .PadLeft((int)Length, '0')
                    : Convert.ToInt64(Value)
                        .ToString(CultureInfo.InvariantCulture)
                        .PadLeft((int)Length, '0');
            }
            catch (Exception e)
            {
                // Wraps any failure with the field's Name and keeps the cause as the inner
                // exception.
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }

    }
}
