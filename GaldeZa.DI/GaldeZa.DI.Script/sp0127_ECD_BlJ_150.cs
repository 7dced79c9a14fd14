/*
 * Passes Sp_ECD_BlJ_150 and sp0127_ECD_BlJ_150 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0127_ECD_BlJ_150 : TaxOneStoredProcedure
    {
        public sp0127_ECD_BlJ_150()
            : base("Sp_ECD_BlJ_150", "sp0127_ECD_BlJ_150")
        {
        }

    }
}
