using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DAC.Campos
{
    /// <summary>
    /// Text field. ToString always returns exactly Length characters, and a null Value becomes
    /// empty text.
    /// </summary>
    public class AlphaDac : Campo
    {
        public AlphaDac(string name, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            Name = name;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        /// <summary>
        /// Padstart o Campo caso seja Fixo , Caso não é fixo se colocar menor que o tamanho do campo
        /// Irá "PadEnd" no campo para que não traga lixo no arquivo de exportação (ISO-8859-1)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            Value = Value ?? string.Empty;

            var charList = new List<char>();
            // Collects control characters with codes 0 through 29, plus '|', so they can be
            // stripped from the value.
            foreach (var item in Enumerable.Range(0, 30))
            {
                charList.Add(Convert.ToChar(item));
            }
            charList.Add('|');

            // Cuts the value to Length and then pads it on the right with spaces. For example,
            // "ABC" with Length 5 becomes "ABC  ".
            return Value.ToString().RemoveCharacter(new string(charList.ToArray()), "").MaxLength(Length).PadRight(Length);
        }
    }
}
