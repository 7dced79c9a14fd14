/*
 * Level of ISS bookkeeping required. Value 1 is skipped here, unlike the ICMS enum.
 */
namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public enum IndicadorExigibilidadeEscrituracaoIssEnum
    {
        SimSimplificadoEscrituracaoImposto = 0,
        SimIntegragalEscrituracaoApuracaoImposto = 2,
        NaoObrigado = 9
    }
}
