namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Codes accepted as model values; ModeloDocReferenciado repeats ModelosBlocoC and adds 21, 22
    /// and 62.
    /// </summary>
    public static class ConstantesSPEDFiscal
    {
        /// <summary>
        /// Campo 02 do Bloco C, layout SPED. Também usando quando emitente S/A
        /// </summary>
        public static readonly string[] ModelosBlocoC = new string[] { "01", "1B", "02", "2D", "04", "06", "66", "28", "29", "55", "59", "65", "2E" };

        /// <summary>
        /// Campo 02 do Registro C113, layout SPED.
        /// </summary>
        public static readonly string[] ModeloDocReferenciado = new string[] { "01", "1B", "02", "2D", "04", "06", "66", "28", "29", "55", "59", "65", "2E", "21", "22", "62" };
    }
}
