/*
 * RPS status code: 1 normal, 2 canceled; no zero member.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    public enum StatusRPSEnum
    {
        Normal = 1,
        Cancelado = 2
    }
}
