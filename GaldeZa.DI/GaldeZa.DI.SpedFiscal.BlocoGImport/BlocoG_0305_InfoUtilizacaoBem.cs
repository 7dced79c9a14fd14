/*
 * Holds one 0305 line, read right after a 0300 whose IdentTipoMercadoria is "1" to complete that
 * asset.
 */
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_0305_InfoUtilizacaoBem
    {
        public string StartLine;

        public string Reg; // 0305

        public string CodCentroCusto0600;
        public string DescricaoFuncaoBem;
        public int VidaUtilBemMeses;

        public string EndLine;
    }
}
