/*
 * Siscoserv record source: service invoice, payment or receipt, or order.
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum RegTypeEnum
    {
        NFS,
        PagRec,
        Pedido
    }
}
