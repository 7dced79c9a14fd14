/*
 * Sequential codes 1 and 2, separate from the version numbers in the member names.
 */
namespace GaldeZa.DI.DES.DesNovaLimaMg
{
    public enum DesNovaLimaDesVersaoEnum
    {
        AbacoV100 = 1,
        IssDigitalV102 = 2
    }
}
