/*
 * Filing periodicity: 1 is monthly, 2 is quarterly, 3 is annual.
 */
namespace GaldeZa.DI.DIAP.Settings
{
    public enum DiapPeriodicidadeEnum
    {
        Mensal = 1,
        Trimestral = 2,
        Anual = 3
    }
}
