namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Finalidade do arquivo
    /// </summary>
    public enum FinalidadeDifToEnum
    {
        /// <summary>
        /// Anual
        /// </summary>
        Anual = 1,

        /// <summary>
        /// Baixa
        /// </summary>
        Baixa = 2,

        /// <summary>
        /// Suspensão
        /// </summary>
        Suspensao = 4,
    }
}
