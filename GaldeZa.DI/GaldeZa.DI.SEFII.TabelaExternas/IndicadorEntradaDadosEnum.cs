/*
 * How the data was entered: typed in (0), imported from a TXT file (1) or validated from a TXT
 * file (2).
 */
namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public enum IndicadorEntradaDadosEnum
    {
        DigitacaoDados = 0,
        ImportacaoArquivoTxt = 1,
        ValidacaoArquivoTxt = 2
    }
}
