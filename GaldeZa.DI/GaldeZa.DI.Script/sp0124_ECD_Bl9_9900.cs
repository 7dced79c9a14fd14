/*
 * Passes Sp_ECD_Bl9_9900 and sp0124_ECD_Bl9_9900 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0124_ECD_Bl9_9900 : TaxOneStoredProcedure
    {
        public sp0124_ECD_Bl9_9900()
            : base("Sp_ECD_Bl9_9900", "sp0124_ECD_Bl9_9900")
        {
        }

    }

}
