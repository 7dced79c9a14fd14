/*
 * Wraps a text value for a fixed-width line by trimming it and left-padding it with zeros up to
 * Length, and writes nothing when the value is null.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DAPI.Settings
{
    internal class AlphaDapiZerosAEsquerda : Campo
    {
        public AlphaDapiZerosAEsquerda(string nome, short lentgh = 255, bool isfixed = false, bool isMandatory = false
            , string value = null)
        {
            Name = nome;
            Length = lentgh;
            IsFixed = isfixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            // Padding never truncates, so a value longer than Length comes out whole. Example:
            // "123" with Length 13 becomes "0000000000123".
            if (Value != null) return Value.ToString().Trim().PadLeft(Length, '0');
            return string.Empty;
        }
    }
}
