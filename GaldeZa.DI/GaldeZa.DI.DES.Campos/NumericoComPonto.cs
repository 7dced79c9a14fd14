/*
 * Formats a numeric field as invariant-culture text with a dot separator: Scale places when Scale
 * is positive, otherwise a whole Int64. A blank optional value yields an empty string and a blank
 * mandatory value becomes 0. Conversion errors are rethrown as FormatException naming the field.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES.Campos
{
    public class NumericoComPonto : Campo
    {
        public NumericoComPonto(string mame, short lentgh =1, bool isMandatory =true, bool isFixed = false, short scale = 0)
        {
            Name = mame;
        
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        /// <summary>
        ///     Formata valores numericos 
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                {

                    if (IsMandatory == false)
                    {
                        return string.Empty;
                    }
                    // Written back into Value; a mandatory null with Scale 2 then prints "0.00".
                    Value = 0;
                }

                if (Scale > 0)
                {
                    return Convert.ToDecimal(Value).ToString($"F{Scale}", CultureInfo.InvariantCulture);
                }

                // Convert.ToInt64 on a fractional decimal rounds to the nearest integer, halves to
                // even.
                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                throw new FormatException("Erro no campo " + Name, e);
            }
        }
    }
}
