using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0005_LivroFiscal : GaldeZaStoredProcedure
    {
        /// <summary>
        /// Adds no fields; only the name and array passed to the base define this class.
        /// </summary>
        public sp0005_LivroFiscal() : base("sp_LivroFiscal", new[] { "sp0005_LivroFiscal" })
        {

        }
    }
}
