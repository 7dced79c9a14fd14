/*
 * Passes Sp_ECD_BlI_150 and sp0110_ECD_BlI_150 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0110_ECD_BlI_150 : TaxOneStoredProcedure
    {
        public sp0110_ECD_BlI_150()
            : base("Sp_ECD_BlI_150", "sp0110_ECD_BlI_150")
        {
        }

    }

}
