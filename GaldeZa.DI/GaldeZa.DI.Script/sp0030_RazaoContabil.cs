/*
 * Gives TaxOneStoredProcedure the names Sp_Razao and sp0030_RazaoContabil, nothing more.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script {
    public class sp0030_RazaoContabil : TaxOneStoredProcedure {
        public sp0030_RazaoContabil() : base("Sp_Razao", "sp0030_RazaoContabil") {
        }
    }
}
