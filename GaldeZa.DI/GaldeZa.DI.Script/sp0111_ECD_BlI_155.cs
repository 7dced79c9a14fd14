/*
 * Passes Sp_ECD_BlI_155 and sp0111_ECD_BlI_155 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0111_ECD_BlI_155 : TaxOneStoredProcedure
    {
        public sp0111_ECD_BlI_155()
            : base("Sp_ECD_BlI_155", "sp0111_ECD_BlI_155")
        {
        }

    }

}
