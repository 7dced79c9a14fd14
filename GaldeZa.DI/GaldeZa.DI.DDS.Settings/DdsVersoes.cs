/*
 * Known DDS layout versions; the enum value equals the version number, 1000.
 */
namespace GaldeZa.DI.DDS.Settings
{
    public enum DDSVersaoEnum
    {
        Versao1000 = 1000
    }
}
