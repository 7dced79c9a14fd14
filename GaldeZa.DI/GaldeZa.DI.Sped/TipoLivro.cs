/*
 * Keeps book types both as string codes "0" and "1" and as an enum whose values 0 and 1 match them
 * in order.
 */
namespace GaldeZa.DI.Sped
{
    public static class TipoDeLivro
    {
        public const string Retencao = "0";
        public const string Diferimento = "1";
    }

    public enum TipoDeLivroEnum
    {
        Retencao,
        Diferimento
    }
}
