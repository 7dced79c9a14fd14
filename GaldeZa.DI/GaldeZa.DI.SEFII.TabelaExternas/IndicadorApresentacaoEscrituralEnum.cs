/*
 * How the accounting records are presented. The values run 0–5 for full, simplified or cash-book
 * records, each either digital or on paper, and 6 means the taxpayer is not required to present
 * them.
 */
namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public enum IndicadorApresentacaoEscrituralContabilEnum
    {
        CompletaRegistradaArquivoDigital = 0,
        CompletaRegistradaPapel = 1,
        SimplificadaRegistradaArquivoDigital = 2,
        SimplificadaRegistradaArquivoPapel = 3,
        LivroCaixaRegistradoArquivoDigital = 4,
        LivroCaixaRegistradoArquivoPapel = 5,
        NaoObrigado = 6
    }
}
