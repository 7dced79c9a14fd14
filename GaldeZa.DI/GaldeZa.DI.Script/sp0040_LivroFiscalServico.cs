/*
 * Derives from TaxOneStoredProcedure, passing "sp_LivroFiscalServico" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0040_LivroFiscalServico : TaxOneStoredProcedure
    {
        public sp0040_LivroFiscalServico()
            : base("sp_LivroFiscalServico", new string[] { "sp0040_LivroFiscalServico" })
        {

        }
    }
}
