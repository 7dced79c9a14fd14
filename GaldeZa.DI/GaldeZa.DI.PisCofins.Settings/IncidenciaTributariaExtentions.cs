/*
 * Adds one test to IncidenciaTributariaEnum that is true only for Cumulativo, so
 * NaoCumulativoECumulativo gives false.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public static class IncidenciaTributariaExtentions
    {
        public static bool IsAcumuluativo(this IncidenciaTributariaEnum incidenciaTributaria)
        {
            return incidenciaTributaria == IncidenciaTributariaEnum.Cumulativo;
        }
    }
}
