/*
 * Pipe-delimited layout of the 0001 line: the record code and one text field.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco0
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro0001
    {
        public string Reg;
        public string TextoPadrao;
    }
}
