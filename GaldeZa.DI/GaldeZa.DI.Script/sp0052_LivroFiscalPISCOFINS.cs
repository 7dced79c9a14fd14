/*
 * Derives from TaxOneStoredProcedure, passing "LivroFiscalPisCofins" and a one-item array holding
 * the class name, "sp00520_LivroFiscalPISCOFINS", to the base.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp00520_LivroFiscalPISCOFINS : TaxOneStoredProcedure
    {
        public sp00520_LivroFiscalPISCOFINS()
            : base("LivroFiscalPisCofins", new string[] { "sp00520_LivroFiscalPISCOFINS" })
        {

        }
    }
}
