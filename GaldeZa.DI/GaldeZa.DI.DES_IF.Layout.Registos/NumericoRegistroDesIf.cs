/*
 * Formats a numeric DES-IF field without padding. A blank or null value gives null rather than
 * zero. A value with a Scale goes through ParseToString with that many decimals and keeps its
 * separator, and any other value is written as an invariant-culture integer.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    internal class NumericoRegistroDesIf : Campo
    {
        public NumericoRegistroDesIf(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                if (string.IsNullOrWhiteSpace(Value?.ToString()))
                    return null;

                if (Scale > 0)
                {
                    return Value.To<decimal>().ParseToString(Scale);
                }

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // Wrapping the error with the field's Name shows which column failed to format.
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }
    }
}
