/*
 * FileHelpers converter that reads a field back as its text and writes each field as its string
 * form followed by character 160.
 */
using FileHelpers;

namespace GaldeZa.DI.RessarcimentoSt
{
    public class RessarcimentoConvertToString : ConverterBase
    {
        public override object StringToField(string @from)
        {
            return from.ToString();
        }

        public override string FieldToString(object fieldValue)
        {
            return System.Convert.ToString(string.Concat(fieldValue, (char)160));
        }
    }
}
