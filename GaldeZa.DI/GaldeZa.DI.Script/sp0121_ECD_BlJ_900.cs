/*
 * Passes Sp_ECD_BlJ_900 and sp0121_ECD_BlJ_900 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0121_ECD_BlJ_900 : TaxOneStoredProcedure
    {
        public sp0121_ECD_BlJ_900()
            : base("Sp_ECD_BlJ_900", "sp0121_ECD_BlJ_900")
        {
        }

    }
}
