/*
 * Prestador is 0 and Tomador takes the next value, 1.
 */
namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public enum TipoRegistroEnum
    {
        Prestador = 0,
        Tomador,
    }
}
