/*
 * Holds one 9990 line, which the importer parses and then skips.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_9990
    {
        public string StartLine;
        public string Reg; // 9990

        public int QtdLinha9;

        public string EndLine;
    }
}
