/*
 * Two measurement kinds; Analogico is 0 and therefore also the default.
 */
namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public enum TipoDeMedicaoEnum
    {
        Analogico = 0,
        Digital = 1
    }
}
