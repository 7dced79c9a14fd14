/*
 * Formats a text field into a fixed-width slot. A null value becomes an empty string. Control
 * characters 0 to 29 and the pipe are removed through RemoveCharacter, and the text is cut to
 * Length through MaxLength. The result is then right-padded with spaces to exactly Length
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaMS.Campos
{
    public class AlphaGiaMs : Campo
    {
        public AlphaGiaMs(string name, short length = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            Name = name;
            Length = length;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            // This assigns to Value itself, so after the first call the field holds an empty
            // string instead of null.
            if (Value == null) Value = string.Empty;
            var specialCharacters = new List<Char>();
            foreach (var i in Enumerable.Range(0, 30))
            {
                specialCharacters.Add(Convert.ToChar(i));           
            }
            specialCharacters.Add('|');

            // PadRight pads with spaces; for example, with Length 2, a value of "M" is written as
            // "M ".
            return Value.ToString().RemoveCharacter(new string(specialCharacters.ToArray())).MaxLength(Length).PadRight(Length);
        }
    }
}
