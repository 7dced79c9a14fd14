/*
 * Formats a text field as a fixed-width column. Code points 0 to 29 and the pipe are handed to
 * RemoveCharacter with an empty replacement, then MaxLength and PadRight fit the text to Length,
 * so "AB" in a 5-wide field ends with three spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    internal class AlphaDCRE : Campo
    {
        public AlphaDCRE(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            Name = mame;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            // Overwrites Value, so a null field reads back as an empty string after rendering.
            if (Value == null)
                Value = string.Empty;

            List<char> chars = new List<char>();
            foreach (int i in Enumerable.Range(0, 30))
            {
                chars.Add(Convert.ToChar(i));
            }

            chars.Add('|');

            return Value
                .ToString()
                .RemoveCharacter(new string (chars.ToArray()), "")
                .MaxLength((int)Length)
                .PadRight((int)Length, ' ');
        }

    }
}
