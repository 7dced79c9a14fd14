/*
 * Siscoserv batch file type, numbered 0 to 3 in declaration order.
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum TypeFileLoteEnum
    {
        RVS,
        RF,
        RAS,
        RP
    }
}
