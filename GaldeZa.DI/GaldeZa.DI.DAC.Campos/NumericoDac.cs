/*
 * Renders a numeric field as digits left-padded to the field's Length with ComZerosAEsquerda.
 * Null, and the empty string, become 0. With a positive Scale the value goes through To<decimal>
 * and ParseToString with that scale in pt-BR, and every comma is removed. Otherwise it is
 * converted with Convert.ToInt64 and written in invariant culture. Any failure is rethrown as
 * FormatException naming the field.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using System;
using System.Globalization;

namespace GaldeZa.DI.DAC.Campos
{
    public class NumericoDac : Campo
    {
        public NumericoDac(string name, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = name;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                if (Value == null)
                    Value = 0;

                if (Value == (object)string.Empty)
                    Value = 0;

                if (Scale > 0)
                {
                    var valor = Value.To<decimal>().ParseToString((int)Scale, "pt-BR").RemoveCharacter(",","");

                    return valor.ComZerosAEsquerda((int)Length);
                }

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).ComZerosAEsquerda((int)Length);
            }
            catch (Exception e)
            {
                throw new FormatException(string.Format("Erro no campo {0}", Name), e);
            }
        }
    }
}
