/*
 * Picks the initial stock (0, the default) or the final stock (1).
 */
namespace GaldeZa.DI.DmaBA.Settings
{
    public enum StatusEstoqueDmaEnum
    {
        Inicial=0,
        Final=1
    }
}
