/*
 * Writes integers left-padded with zeros to a set width, so width 2 turns 3 into "03". Longer
 * values are not cut, and reading parses the text back.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.PER_DCOMP.Arquivo
{
    public class IntConverter : ConverterBase
    {
        private int _size;
        public IntConverter(int size)
        {
            _size = size;
        }
        
        public override object StringToField(string from)
        {
            return Int32.Parse(from);
        }

        public override string FieldToString(object from)
        {
            return from.ToString().PadLeft(_size, '0');
        }
    }
}
