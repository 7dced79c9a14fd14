/*
 * Holds one 0300 asset line. FileHelpers fills the fields in declaration order, with StartLine and
 * EndLine taking the empty text outside the outer bars.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_0300_BensAtivoImob
    {
        public string StartLine;

        public string Reg; // 0300

        public string CodIndividualizadoBem;
        public string IdentTipoMercadoria;
        public string DescricaoItem;
        public string CodBemPrincipal;
        public string CodCta0500;
        public int NumParcelas;

        public string EndLine;
    }
}
