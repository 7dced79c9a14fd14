/*
 * Formats an alphanumeric field as fixed-width text: a null value becomes empty, control
 * characters are dropped, and the result is cut or padded to Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo.Campos
{
    /// <summary>
    /// Classe que Informações alfanuméricas relativas ao campo
    /// </summary>
    public class AlfaDaiSp : Campo
    {
        public AlfaDaiSp(
            string mame,
            short lentgh = 0,
            bool isMandatory = true,
            bool isFixed = true,
            short scale = 0)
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
                if (Value == null)
                {
                    Value = string.Empty;
                }
                List<char> removeChar = new List<char>();
                // Enumerable.Range(0, 30) yields codes 0 through 29, so these control characters
                // are handed to RemoveCharacter for removal with an empty replacement.
                foreach (int c in Enumerable.Range(0, 30))
                {
                    removeChar.Add(System.Convert.ToChar(c));
                }
                // With Length 5, "AB_C" is padded to "AB_C " and then its underscore becomes a
                // space, giving "AB C ".
                return Value.ToString().RemoveCharacter(new string(removeChar.ToArray()), "").MaxLength(Length).PadRight(Length, ' ').Replace("_", " ");
            }
            catch (Exception e)
            {
                // Errors are rethrown with the field name and the original exception text in the
                // message.
                throw new Exception(string.Format("Erro no campo {0} {1}", Name, e));
            }
        }
    }
}
