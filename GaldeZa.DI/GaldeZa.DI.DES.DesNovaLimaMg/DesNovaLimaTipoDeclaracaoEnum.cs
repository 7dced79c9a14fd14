namespace GaldeZa.DI.DES.DesNovaLimaMg
{
    /// <summary>
    /// O campo tipo determina qual será o formato do arquivo, Normal, Teste.
    /// </summary>
    public enum DesNovaLimaTipoDeclaracaoEnum
    {
        /// <summary>
        /// Teste takes 2 by implicit increment, the same values as the Curitiba
        /// DesTipoDeclaracaoEnum.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// "Este tipo  de Sistema indentifica que o formato será diferente. A estrutura do arquivo não será a mesma oficial."
        /// </summary>
        Teste,
    }
}
