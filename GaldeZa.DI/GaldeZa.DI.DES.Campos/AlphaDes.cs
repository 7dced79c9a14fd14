/*
 * Formats a text field for fixed-width output: ToString clears control characters and the pipe
 * from Value, limits it with MaxLength(Length), then right-pads it with spaces to exactly Length
 * characters.
 */
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES.Campos
{
    using System.Linq;
    using System.Collections.Generic;
    using GaldeZa.Tipos;

    public class AlphaDes : Campo
    {
        public AlphaDes(string mame, short lentgh = 255, bool isfixed=false, bool isMandatory=false, string value = null)
        {
            Name = mame;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            if (Value == null)
            {
                // A null Value is overwritten in the field itself, so later reads of Value see an
                // empty string.
                Value = string.Empty;
            }

            // Codes 0 through 29, plus '|', form the set handed to RemoveCharacter with an empty
            // replacement.
            var t1 = new List<char>();
            foreach (int v in Enumerable.Range(0, 30))
            {
                t1.Add(System.Convert.ToChar(v));
            }

            t1.Add('|');


            return Value.ToString().RemoveCharacter(new string(t1.ToArray()), "")
                .MaxLength(Length)
                .PadRight((int)Length, ' ');
        }
    }
}
