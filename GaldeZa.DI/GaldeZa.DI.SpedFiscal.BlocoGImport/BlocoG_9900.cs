/*
 * Holds one 9900 line; the importer parses it only to skip it.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_9900
    {
        public string StartLine;
        public string Reg; // 9900

        public string RegBloco;

        public int QtdRegBloco;
        
        public string EndLine;
    }
}
