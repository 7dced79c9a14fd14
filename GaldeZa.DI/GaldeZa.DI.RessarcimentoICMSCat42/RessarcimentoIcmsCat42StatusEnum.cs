/*
 * Status of a CAT 42 refund: open (0), closed (1) or cancelled (2).
 */
namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public enum RessarcimentoICMSCat42StatusEnum
    {
        Aberto = 0,
        Fechado = 1,
        Cancelado = 2
    }
}
