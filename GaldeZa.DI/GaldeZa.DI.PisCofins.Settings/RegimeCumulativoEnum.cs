/*
 * Cumulative regime option. NaoInformarNaoLCP_17_18 is an alias for None = 0.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum RegimeCumulativoEnum
    {
        None = 0,
        CaixaConsolidada = 1,
        CompetenciaConsolidada = 2,
        CompetenciaDetalhada = 9,
        NaoInformarNaoLCP_17_18 = None
    }
}
