/*
 * Passes Sp_ECD_Bl9_9990 and sp0119_ECD_Bl9_9990 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0119_ECD_Bl9_9990 : TaxOneStoredProcedure
    {
        public sp0119_ECD_Bl9_9990()
            : base("Sp_ECD_Bl9_9990", "sp0119_ECD_Bl9_9990")
        {
        }

    }
}
