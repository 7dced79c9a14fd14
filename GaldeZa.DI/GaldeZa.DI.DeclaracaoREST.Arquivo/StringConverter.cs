/*
 * Reads text as it stands, padding included, and writes it right-aligned in the set width with
 * spaces on the left, then passes it through MaxLength for that width.
 */
using FileHelpers;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo
{
    public class StringConverter : ConverterBase
    {
        private int _size;

        public StringConverter(int size)
        {
            _size = size;
        }
        public override object StringToField(string from)
        {
            return from;
        }

        public override string FieldToString(object from)
        {
            return from.ToString().PadLeft(_size, ' ').MaxLength(_size);
        }
    }
}
