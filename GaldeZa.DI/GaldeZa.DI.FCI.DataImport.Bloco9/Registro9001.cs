/*
 * Pipe-delimited layout of the 9001 line, which carries only its record code.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco9
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro9001
    {
        public string Reg;
    }
}
