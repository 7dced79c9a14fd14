/*
 * Pipe-delimited layout of the 9990 line: the record code and a line count parsed as int.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco9
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro9990
    {
        public string Reg;
        public int QtdLinhas;
    }
}
