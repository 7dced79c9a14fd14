/*
 * Renders a numeric field as digits left-padded with zeros to Length. When Scale is positive, the
 * decimal places are kept as implied trailing digits.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dimob.Campos
{
    public class NumericoDimob : Campo
    {
        public NumericoDimob(string mame, short lentgh = 0, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                // Null or blank values are set to 0 on the field itself, so a length-4 field
                // renders as 0000.
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                    Value = 0;

                if (Scale > 0)
                   return Value.To<decimal>().ParseToString((int)Scale, "pt-BR").RemoveCharacter(",").PadLeft(Length, '0');

                var valor = Convert.ToInt64(Value);
                // PadLeft never shortens, so a number wider than Length comes out longer than the
                // field.
                return valor.ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro no campo {Name} {ex}");
            }
        }
    }
}
