/*
 * Declaration kind codes run from 1 to 3; 0 is not a member.
 */
namespace GaldeZa.DI.DIAP.Settings
{
    public enum DiapTipoEnum
    {
        Original = 1,
        Retificadora = 2,
        Transcrita = 3
    }
}
