/*
 * Pipe-delimited layout of the 5990 line: the record code and a line count parsed as int.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco5
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro5990
    {
        public string Reg;
        public int QtdLinhas;
    }
}
