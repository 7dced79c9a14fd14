/*
 * Derives from TaxOneStoredProcedure, passing "sp_ImpostosRetidos" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0542_ImpostosRetidos : TaxOneStoredProcedure
    {
        public sp0542_ImpostosRetidos()
            : base("sp_ImpostosRetidos", new string[] { "sp0542_ImpostosRetidos" })
        {

        }
    }
}
