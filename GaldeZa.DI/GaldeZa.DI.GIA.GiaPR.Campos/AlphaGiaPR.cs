/*
 * Formats a free-text GIA PR field to a fixed width. The value defaults to empty, the pipe and
 * code points 0 through 29 are passed to RemoveCharacter, the result goes through MaxLength, and
 * then it is padded on the right with spaces to Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class AlphaGiaPR : Campo
    {
        public AlphaGiaPR(string name, short lenght = 255, bool isfixed = false, bool isMandatory = false,string value = null)
        {
            this.Name = name;
            this.Length = lenght;
            this.IsFixed = isfixed;
            this.IsMandatory = isMandatory;
            this.Value = value;
        }

        public override string ToString()
        {
            if (this.Value == null)
            {
                this.Value = string.Empty;
            }

            var controlCharactor = new List<char>();

            foreach (var i in Enumerable.Range(0, 30))
            {
                controlCharactor.Add(Convert.ToChar(i));
            }

            controlCharactor.Add('|');

            // PadRight never shortens a string, so an exact width depends on MaxLength cutting at
            // Length. For example, Length 5 and "AB" give "AB" followed by three spaces.
            return this.Value.ToString().RemoveCharacter(new string(controlCharactor.ToArray())).MaxLength((int)Length).PadRight((int)Length, ' ');
        }
    }
}
