/*
 * Holds the G990 closing line; it is parsed but matches no import branch.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G990_Encerramento
    {
        public string StartLine;

        public string Reg;

        public int QtdLinhas;

        public string EndLine;
    }
}
