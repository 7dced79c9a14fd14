/*
 * Renders a numeric field as a zero-padded digit string, choosing decimal or integer formatting by
 * Scale, and wraps any failure in a FormatException that names the field.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaMS.Campos
{
    public class NumericoGiaMs : Campo
    {
        public NumericoGiaMs(string name, short length = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = name;
            Length = length;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                // A null value is replaced by zero in Value itself, so it renders as Length zeros.
                if (Value == null)
                    Value = 0;

                // With Scale 0, Convert.ToInt64 is used, so 42 with Length 5 gives "00042";
                // PadLeft never shortens a result that is already longer than Length.
                if (Scale > 0)
                    return Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",", "").PadLeft(Length, '0');
                else
                    return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
                
            }
            catch(Exception erro)
            {
                throw new FormatException($"Erro no campo {Name}",erro);
            }
        }
    }

}
