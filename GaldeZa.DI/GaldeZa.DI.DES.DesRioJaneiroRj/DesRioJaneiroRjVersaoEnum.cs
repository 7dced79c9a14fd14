/*
 * The only Rio de Janeiro DES version listed; its value equals the number 3.
 */
namespace GaldeZa.DI.DES.DesRioJaneiroRj
{
    public enum DesRioJaneiroRjVersaoEnum
    {
        Versao3 = 3,
    }
}
