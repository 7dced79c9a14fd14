/*
 * ISS withholding flag written as 0 without, 1 withheld.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    public enum RetensaoISSEnum
    {
        DocumentoSemISSRetido = 0,
        ISSRetido = 1
    }
}
