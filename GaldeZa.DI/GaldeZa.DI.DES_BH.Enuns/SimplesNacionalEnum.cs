/*
 * Simples Nacional option codes start at 1, so the default 0 names no member.
 */
namespace GaldeZa.DI.DES_BH.Enuns
{
    public enum SimplesNacionalEnum
    {
        OptanteMEEPP = 1,
        NaoOptante = 2,
        OptanteMEI = 3
    }
}
