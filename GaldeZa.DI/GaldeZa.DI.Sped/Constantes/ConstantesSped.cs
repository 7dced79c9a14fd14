namespace GaldeZa.DI.Sped.Constantes
{
    /// <summary>
    /// Constantes das escriturações SPED, uma classe por escrituração (FiscalStore as importa com using static).
    /// </summary>
    public static class ConstantesSped
    {
        /// <summary>Constantes da ECD.</summary>
        public static class Ecd
        {
        }

        /// <summary>Constantes da EFD ICMS/IPI.</summary>
        public static class Efd
        {
        }
    }
}
