/*
 * Names sp_TermoAbertura for TaxOneStoredProcedure; declares no parameters or logic.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script {
    public class sp0023_TermoAbertura : TaxOneStoredProcedure {
        public sp0023_TermoAbertura() : base("sp_TermoAbertura", "sp0023_TermoAbertura") {
        }
    }
}
