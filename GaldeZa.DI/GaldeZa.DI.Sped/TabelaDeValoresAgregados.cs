/*
 * Lists aggregated value tables; its one member, DIPAM24, is set to 1.
 */
namespace GaldeZa.DI.Sped
{
    public enum ValoresAgregadosEnum
    {
        DIPAM24 = 1
    }
}
