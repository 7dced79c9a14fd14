/*
 * Siscoserv batch direction: sale (0) or acquisition (1).
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum RegTypeLoteEnum
    {
        Venda,
        Aquisicao
    }
}
