/*
 * Gives TaxOneStoredProcedure the names Sp_Balancete and sp0031_Balancete, nothing more.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script {
    public class sp0031_Balancete : TaxOneStoredProcedure {
        public sp0031_Balancete() : base("Sp_Balancete", "sp0031_Balancete") {
        }
    }
}
