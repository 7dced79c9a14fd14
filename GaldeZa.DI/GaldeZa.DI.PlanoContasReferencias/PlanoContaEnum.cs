/*
 * Reference chart of accounts: SPED Contábil (1) or SPED FCONT (2).
 */
namespace GaldeZa.DI.PlanoContasReferencias
{
    public enum PlanoContaEnum
    {
        SpedContabil = 1,
        SpedFcont = 2
    }
}
