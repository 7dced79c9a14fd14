/*
 * Siscoserv batch state: new (0) or processed (1).
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum StatusLoteEnum
    {
        New,
        Processed
    }
}
