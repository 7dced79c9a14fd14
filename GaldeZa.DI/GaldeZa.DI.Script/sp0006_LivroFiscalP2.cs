using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0006_LivroFiscalP2 : GaldeZaStoredProcedure
    {
        /// <summary>
        /// Adds no fields; only the name and array passed to the base define this class.
        /// </summary>
        public sp0006_LivroFiscalP2() : base("Sp_LivroFiscal_P2", new[] { "sp0006_LivroFiscal_P2" })
        {

        }
    }
}
