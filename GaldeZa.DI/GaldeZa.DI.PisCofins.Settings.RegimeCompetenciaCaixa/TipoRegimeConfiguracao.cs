/*
 * Chooses between the cash regime (1) and the accrual regime (2).
 */
namespace GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa
{
    public enum TipoRegimeConfiguracao
    {
        RegimeCaixa = 1,
        RegimeCompetencia = 2
    }
}
