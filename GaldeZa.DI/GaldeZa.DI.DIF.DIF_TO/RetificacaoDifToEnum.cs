namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Retificação do arquivo
    /// </summary>
    public enum RetificacaoDifToEnum
    {
        /// <summary>
        /// Não
        /// </summary>
        Nao = 0,

        /// <summary>
        /// Sim
        /// </summary>
        Sim = 1,
    }
}
