/*
 * Derives from TaxOneStoredProcedure, passing "LivroFiscalPisCofinsCaixa" and a one-item array
 * holding the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0541_LivroFiscalPisCofinsCaixa : TaxOneStoredProcedure
    {
        public sp0541_LivroFiscalPisCofinsCaixa()
            : base("LivroFiscalPisCofinsCaixa", new string[] { "sp0541_LivroFiscalPisCofinsCaixa" })
        {

        }
    }
}
