/*
 * Formats a text Campo value into a cleaned string padded on the right with spaces up to Length,
 * which defaults to 255.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Campos
{
    public class AlphaModel22 : Campo
    {
        public AlphaModel22(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsFixed = isfixed;
            this.IsMandatory = isMandatory;
            this.Value = value;
        }

        public override string ToString()
        {
            // A null Value is replaced in the field itself by an empty string, so an empty field
            // renders as Length spaces.
            if (this.Value == null)
            {
                this.Value = string.Empty;
            }

            var charactersToReplace = new List<char>();
            // Range(0, 30) yields code points 0 through 29. With the pipe added, they form the set
            // of characters handed to RemoveCharacter.
            foreach (var item in Enumerable.Range(0, 30))
            {
                charactersToReplace.Add(Convert.ToChar(item));
            }

            charactersToReplace.Add('|');

            return this
                .Value
                .ToString()
                .RemoveCharacter(new string(charactersToReplace.ToArray()))
                .MaxLength(this.Length)
                .PadRight(this.Length);
        }
    }
}
