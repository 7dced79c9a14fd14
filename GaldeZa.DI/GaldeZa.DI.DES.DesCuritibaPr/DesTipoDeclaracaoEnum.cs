namespace GaldeZa.DI.DES.DesCuritibaPr
{
    /// <summary>
    /// O campo tipo determina qual será o formato do arquivo, Normal ou Teste.
    /// </summary>
    public enum DesTipoDeclaracaoEnum
    {
        /// <summary>
        /// Teste takes 2 by implicit increment; zero is not a member.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// "Este tipo  de Sistema indentifica que o formato será diferente. A estrutura do arquivo não será a mesma oficial."
        /// </summary>
        Teste
    }
}
