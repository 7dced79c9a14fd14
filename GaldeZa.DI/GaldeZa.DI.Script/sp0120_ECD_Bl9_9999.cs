/*
 * Passes Sp_ECD_Bl9_9999 and sp0120_ECD_Bl9_9999 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0120_ECD_Bl9_9999 : TaxOneStoredProcedure
    {
        public sp0120_ECD_Bl9_9999()
            : base("Sp_ECD_Bl9_9999", "sp0120_ECD_Bl9_9999")
        {
        }

    }
}
