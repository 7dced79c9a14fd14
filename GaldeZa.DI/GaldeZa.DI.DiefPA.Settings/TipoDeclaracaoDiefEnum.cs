/*
 * Declaration kinds numbered 1 to 3; a default of 0 matches none of them.
 */
namespace GaldeZa.DI.DiefPA.Settings
{
    public enum TipoDeclaracaoDiefEnum
    {
        Normal = 1,
        Substitutiva = 2,
        Baixa = 3,
    }
}
