/*
 * Writes text left-padded with spaces to the set width and then passed through MaxLength; reading
 * returns the text unchanged. A null value fails at ToString.
 */
using TaxOne.Tipos;

namespace GaldeZa.DI.PER_DCOMP.Arquivo
{
    public class StringConverter : FileHelpers.ConverterBase
    {
        private int _size;

        public StringConverter(int size)
            : base ()
        {
            _size = size;
        }

        public override object StringToField(string @from)
        {
            return @from;
        }

        public override string FieldToString(object @from)
        {
            return @from.ToString().PadLeft(_size, ' ').MaxLength(_size);
        }
    }
}
