/*
 * Passes Sp_ECD_Bl9_001 and sp0118_ECD_Bl9_001 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0118_ECD_Bl9_001 : TaxOneStoredProcedure
    {
        public sp0118_ECD_Bl9_001()
            : base("Sp_ECD_Bl9_001", "sp0118_ECD_Bl9_001")
        {
        }

    }

}
