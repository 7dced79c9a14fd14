/*
 * Formats a fixed-width text field: ToString removes the characters with codes 0 to 29 and the
 * pipe, passes the text through MaxLength(Length), then right-pads it with spaces to Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIF.Campos
{
    public class AlphaDifTo : Campo
    {
        public AlphaDifTo(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            Name = mame;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {

            // The empty string is written back into Value, so after a call a null field also reads
            // as empty.
            if (Value == null)
                Value = string.Empty;

            var characters = new List<char>();
            foreach (var item in Enumerable.Range(0, 30))
            {
                characters.Add(Convert.ToChar(item));
            }
            characters.Add('|');
            return Value.ToString().RemoveCharacter(new string(characters.ToArray())).MaxLength(Length).PadRight(Length, ' ');

        }
    }
}
