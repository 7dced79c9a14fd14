/*
 * Holds a G140 line; when it arrives, the open movement is attached to its asset.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G140_IdentificacaoDocFiscal
    {
        public string StartLine;

        public string Reg; // G140

        public int NumeroSeqItem;
        public string CodigoItem;

        public string EndLine;
    }
}
