/*
 * Lists SPED Fiscal file purposes: Original is 0 and so the default, and Substituto is 1.
 */
namespace GaldeZa.DI.Sped
{
    public enum FinalidadeSpedFiscalEnum
    {
        Original,
        Substituto
    }
}
