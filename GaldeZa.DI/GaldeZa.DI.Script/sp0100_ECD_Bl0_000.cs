/*
 * Passes Sp_ECD_Bl0_000 and sp0100_ECD_Bl0_000 to TaxOneStoredProcedure; declares no other
 * members.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0100_ECD_Bl0_000 : TaxOneStoredProcedure
    {
        public sp0100_ECD_Bl0_000() : base("Sp_ECD_Bl0_000", "sp0100_ECD_Bl0_000")
        {
        }
    }
}
