/*
 * Formats a numeric field as zero-padded digits of exactly Length characters. A blank value
 * becomes 0. With Scale above zero the value goes through ParseToString(Scale, "pt-BR") and
 * SomenteNumeros, so no separator appears in the output. Any failure is wrapped in a
 * FormatException naming the field.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.Campos
{
    public class NumericoDes : Campo
    {
        public NumericoDes(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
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
                    Value = 0;
                }

                if (Scale > 0)
                {
                    var valor = Value.To<decimal>().ParseToString(Scale, "pt-BR").SomenteNumeros();

                    // Longer results keep their leftmost Length digits; with Length 4, "123"
                    // becomes "0123" and "123456" becomes "1234".
                    valor = valor.Length > Length
                        ? valor.Substring(0, Length).PadLeft(Length,'0')
                        : valor.PadLeft(Length,'0');
                    
                    return valor;
                }

                var valor2 = Value.To<string>().SomenteNumeros();
                // Parsing through Int64 drops leading zeros before re-padding; an empty digit
                // string makes Convert.ToInt64 throw, which the catch wraps.
                valor2 = Convert.ToInt64(valor2).ToString(CultureInfo.InvariantCulture);

                return valor2.Length > Length?valor2.Substring(0, Length).PadLeft(Length, '0'):valor2.PadLeft(Length, '0');
            }
            catch (Exception e)
            {
                throw new FormatException(string.Format("Erro no campo {0}", Name), e);
            }
        }
    }
}
