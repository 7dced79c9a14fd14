namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Implicit values 0 to 3, so inserting a member renumbers those after it.
    /// </summary>
    public enum FormaDaEscrituracaoContabilEnum
    {
        ///<summary>Livro Diario</summary>
        LivroGeral,

        ///<summary>Livro Balancete Diario</summary>
        LivroBalancete,

        ///<summary>Livro Diario Escrituracao Contabil Resumida</summary>
        LivroEscrituacaoResumida,

        ///<summary>Livro Razao Auxiliar</summary>
        LivroRazaoAuxiliar
    }
}
