/*
 * Level of ICMS bookkeeping required: 0, 1 or 2, or 9 when not required.
 */
namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public enum IndicadorExigibilidadeEscrituracaoIcmsEnum
    {
        SimSimplificadoEscrituracaoImposto = 0,
        SimIntermediarioEscrituracaoApuracaoImposto = 1,
        SimIntegragalEscrituracaoApuracaoImposto = 2,
        NaoObrigado = 9
    }
}
