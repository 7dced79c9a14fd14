/*
 * Writes an integer left-padded with zeros to a fixed width, so 12 at width 4 becomes 0012, and
 * reads text back with int.Parse.
 */
using FileHelpers;

namespace GaldeZa.DI.COSIF.Arquivo.Registros.Converter
{
    public class IntConverter : ConverterBase
    {
        public IntConverter(int size)
        {
            _size = size;
        }

        int _size;

        public override object StringToField(string from)
        {
            return int.Parse(from);
        }

        public override string FieldToString(object from)
        {
            return from.ToString().PadLeft(_size, '0');
        }
    }
}
