/*
 * Pipe-delimited layout of the 9900 line: the record code, the counted record type, and its count
 * as int.
 */
using FileHelpers;

namespace GaldeZa.DI.FCI.DataImport.Bloco9
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro9900
    {
        public string Reg;
        public string TipoRegistro;
        public int QtdLinhas;
    }
}
