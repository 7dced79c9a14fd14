/*
 * Contribution type: basic (1) or specific (2). There is no zero member.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoContribuicaoEnum
    {
        Basica = 1,
        Especifica = 2
    }
}
