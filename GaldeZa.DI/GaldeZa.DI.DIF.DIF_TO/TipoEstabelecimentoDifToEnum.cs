/*
 * Establishment type codes: 0 is the sole establishment and also the default, then 1 and 2.
 */
namespace GaldeZa.DI.DIF.DIF_TO
{
    public enum TipoEstabelecimentoDifToEnum
    {
        Unico = 0,
        Matriz = 1,
        Filial = 2
    }
}
