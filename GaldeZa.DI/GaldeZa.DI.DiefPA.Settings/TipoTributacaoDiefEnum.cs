/*
 * Taxation regimes numbered 1 to 3; a default of 0 names no member.
 */
namespace GaldeZa.DI.DiefPA.Settings
{
    public enum TipoTributacaoDiefEnum
    {
        LucroPresumido = 1,
        Simples=2,
        LucroReal=3
    }
}
