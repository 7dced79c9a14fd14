/*
 * Passes Sp_ECD_BlI_350 and sp0122_ECD_BlI_350 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0122_ECD_BlI_350 : TaxOneStoredProcedure
    {
        public sp0122_ECD_BlI_350()
            : base("Sp_ECD_BlI_350", "sp0122_ECD_BlI_350")
        {
        }

    }

}
