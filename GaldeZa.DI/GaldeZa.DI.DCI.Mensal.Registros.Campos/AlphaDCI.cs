/*
 * Formats a text value for a fixed-width record. The value is turned into a string, and the
 * characters with codes 0 through 29 and the pipe are passed to RemoveCharacter with an empty
 * replacement. The result is limited by MaxLength to Length and right-padded with spaces to
 * exactly Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCI.Mensal.Registros.Campos
{
    public class AlphaDCI : Campo
    {
        public AlphaDCI(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsFixed = isfixed;
            this.IsMandatory = isMandatory;
            this.Value = value;
        }

        public override string ToString()
        {
            // A null Value is replaced in the field itself, so a null prints as Length spaces and
            // later reads of Value see an empty string.
            if (Value == null)
            {
                Value = string.Empty;
            }
            var queDeixaELePraFora = new List<char>();
            // Range(0, 30) yields codes 0 to 29; with '|' they form one string for
            // RemoveCharacter.
            queDeixaELePraFora.AddRange(Enumerable.Range(0, 30).Select(c => Convert.ToChar(c)).ToList());
            queDeixaELePraFora.Add('|');

            return Value.ToString().RemoveCharacter(new string(queDeixaELePraFora.ToArray()), string.Empty).MaxLength(Length).PadRight(Length, ' ');
        }
    }
}
