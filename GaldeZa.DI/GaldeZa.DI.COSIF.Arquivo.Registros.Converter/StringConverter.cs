/*
 * Writes text right-aligned in a fixed width by padding spaces on the left, and reads text back
 * unchanged.
 */
using FileHelpers;
using TaxOne.Tipos;

namespace GaldeZa.DI.COSIF.Arquivo.Registros.Converter
{
    public class StringConverter : ConverterBase
    {
        public StringConverter(int size)
        {
            _size = size;
        }

        int _size;

        public override object StringToField(string from)
        {
            return from;
        }

        public override string FieldToString(object from)
        {
            // A null value becomes an all-space field of full width.
            if (from == null)
                from = string.Empty;

            return from.ToString().PadLeft(_size, ' ').MaxLength(_size);
        }
    }
}
