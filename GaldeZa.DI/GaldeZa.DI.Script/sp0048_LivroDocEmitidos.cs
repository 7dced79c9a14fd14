/*
 * Derives from TaxOneStoredProcedure, passing "sp_LivroDocEmitidos" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0048_LivroDocEmitidos : TaxOneStoredProcedure
    {
        public sp0048_LivroDocEmitidos()
            : base("sp_LivroDocEmitidos", new string[] { "sp0048_LivroDocEmitidos" })
        {

        }
    }
}
