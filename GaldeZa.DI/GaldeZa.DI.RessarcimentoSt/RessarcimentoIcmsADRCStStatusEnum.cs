/*
 * Status of an ST refund: open (0), closed (1) or cancelled (2).
 */
namespace GaldeZa.DI.RessarcimentoSt
{
    public enum RessarcimentoStStatusEnum
    {
        Aberto = 0,
        Fechado = 1,
        Cancelado = 2
    }
}
