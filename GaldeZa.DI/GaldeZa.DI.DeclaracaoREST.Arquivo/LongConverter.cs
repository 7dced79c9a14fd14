/*
 * Same as IntConverter but for long: parses with long.Parse and writes zero-padded on the left, so
 * 42 at width 6 becomes "000042".
 */
using FileHelpers;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo
{
    public class LongConverter : ConverterBase
    {
        private int _size;

        public LongConverter(int size)
        {
            _size = size;
        }

        public override object StringToField(string from)
        {
            return long.Parse(from);
        }

        public override string FieldToString(object from)
        {
            return from.ToString().PadLeft(_size, '0');
        }
    }
}
