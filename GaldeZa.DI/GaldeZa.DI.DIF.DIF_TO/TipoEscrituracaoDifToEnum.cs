namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Tipo de escrituracao
    /// </summary>
    public enum TipoEscrituracaoDifToEnum
    {
        /// <summary>
        /// Fiscal
        /// </summary>
        Fiscal = 0,

        /// <summary>
        /// Contábil
        /// </summary>
        Contabil = 1,

        /// <summary>
        /// Alias of Contabil; both names carry value 1 and store the same.
        /// </summary>
        Full = Contabil,
    }
}
