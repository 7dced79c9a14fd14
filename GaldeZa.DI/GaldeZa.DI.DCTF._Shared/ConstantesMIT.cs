/*
 * Sheet names, kept as string constants, for the suspension list and the suspended debits list.
 */
namespace GaldeZa.DI.DCTF._Shared
{
    public static class ConstantesMIT
    {
        public const string NOME_FOLHA_LISTA_SUSPENSAO = "Lista de Suspensões";
        public const string NOME_FOLHA_DEBITOS_SUSPENSOS = "Lista de Débitos Suspensos";
    }
}
