/*
 * Renders a text field of a fixed-width record. The value is stripped of control characters, cut
 * to the declared Length and right-padded with spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dimob.Campos
{
    public class AlfaDimob : Campo
    {
        public AlfaDimob(string mame, short lentgh = 0, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                // A null value is replaced by an empty string on the field itself. A
                // never-assigned field therefore renders as Length spaces.
                if (Value == null)
                    Value = string.Empty;

                var exceptionList = new List<char>();
                // Collects character codes 0 through 29, which are removed from the text below.
                foreach (var codigo in Enumerable.Range(0, 30))
                    exceptionList.Add(Convert.ToChar(codigo));
                var lixo = new string(exceptionList.ToArray());

                var value = Value.ToString().RemoveCharacter(lixo).LimparTexto().MaxLength(Length);
                // Underscores become spaces only after padding. For Length 2, the value "S" gives
                // "S ".
                return value.PadRight(Length, ' ').Replace("_", " ");
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro no campo {Name} {ex}");
            }
        }
    }
}
