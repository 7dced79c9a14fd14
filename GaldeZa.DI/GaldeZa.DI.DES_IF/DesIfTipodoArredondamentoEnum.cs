/*
 * Rounding mode: 1 is rounded and 2 is truncated; 0 is not a member.
 */
namespace GaldeZa.DI.DES_IF
{
    public enum DesIfTipodoArredondamentoEnum
    {
        Arredondado = 1,
        Truncado = 2
    }
}
