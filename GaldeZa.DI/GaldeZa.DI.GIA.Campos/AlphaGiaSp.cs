/*
 * Renders a text field for a fixed-width record line. A null value becomes empty, and characters
 * with codes 0 through 29 plus the pipe are passed to RemoveCharacter with an empty replacement.
 * The result is cut to Length and space-padded on the right to exactly that width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.Campos
{
    public class AlphaGiaSp : Campo
    {
        public AlphaGiaSp(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            Name = mame;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            // A null Value is replaced in the field itself, so later reads see an empty string
            // rather than null.
            if(Value == null)
                Value = string.Empty;
            
            var caracteresControle = new List<char>();
            foreach (var code in Enumerable.Range(0, 30))
            {
                caracteresControle.Add(Convert.ToChar(code));
            }
            caracteresControle.Add('|');
            

            return Value.ToString()
                .RemoveCharacter(new string(caracteresControle.ToArray()), "")
                .MaxLength(Length)
                .PadRight(Length);
        }
    }
}
