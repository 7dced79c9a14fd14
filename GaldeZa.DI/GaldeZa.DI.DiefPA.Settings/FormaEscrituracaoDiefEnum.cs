/*
 * Bookkeeping forms starting at 1, so a default value of 0 names neither member.
 */
namespace GaldeZa.DI.DiefPA.Settings
{
    public enum FormaEscrituracaoDiefEnum
    {
        Caixa=1,
        EscrituracaoContabil=2
    }
}
