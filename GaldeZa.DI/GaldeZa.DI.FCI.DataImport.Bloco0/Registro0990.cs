/*
 * Pipe-delimited layout of the 0990 line: the record code and a line count parsed as int.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco0
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro0990
    {
        public string Reg;
        public int QtdLinhas;
    }
}
