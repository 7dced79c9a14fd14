/*
 * Pipe-delimited layout of the 5001 line, which carries only its record code.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco5
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro5001
    {
        public string Reg;
    }
}
