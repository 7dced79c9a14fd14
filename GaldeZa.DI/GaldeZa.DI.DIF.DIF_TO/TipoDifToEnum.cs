namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Tipo da DIF
    /// </summary>
    public enum TipoDifToEnum
    {
        /// <summary>
        /// Normal
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Simples
        /// </summary>
        Simples = 1,

        /// <summary>
        /// Alias of Simples; both names carry value 1 and store the same.
        /// </summary>
        Simplificado = Simples
    }
}
