/*
 * RPS is 0, so RPS_M takes the implicit value 1.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    public enum TipoRPSEnum
    {
        RPS = 0,
        RPS_M
    }
}
