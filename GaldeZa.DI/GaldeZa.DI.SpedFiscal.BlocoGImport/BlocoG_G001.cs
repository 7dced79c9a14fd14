/*
 * Holds a G001 line; as a file's first record it marks a movement file, and otherwise it is
 * skipped.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G001
    {
        public string StartLine;
        public string Reg; // G001

        public int IndMov; // Indicador de movimento

        public string EndLine;
    }
}
