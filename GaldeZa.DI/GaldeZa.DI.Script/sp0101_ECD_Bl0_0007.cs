/*
 * Passes Sp_ECD_Bl0_0007 and sp0101_ECD_Bl0_0007 to TaxOneStoredProcedure; declares no other
 * members.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0101_ECD_Bl0_0007 : TaxOneStoredProcedure
    {
        public sp0101_ECD_Bl0_0007() : base("Sp_ECD_Bl0_0007", "sp0101_ECD_Bl0_0007")
        {
        }
    }
}
