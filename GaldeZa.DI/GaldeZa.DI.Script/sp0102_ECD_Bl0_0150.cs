/*
 * Passes Sp_ECD_Bl0_0150 and sp0102_ECD_Bl0_0150 to TaxOneStoredProcedure; declares no other
 * members.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0102_ECD_Bl0_0150 : TaxOneStoredProcedure
    {
        public sp0102_ECD_Bl0_0150() : base("Sp_ECD_Bl0_0150", "sp0102_ECD_Bl0_0150")
        {
        }
    }
}
