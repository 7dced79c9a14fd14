/*
 * Passes Sp_ECD_BlI_010 and sp0106_ECD_BlI_010 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0106_ECD_BlI_010 : TaxOneStoredProcedure
    {
        public sp0106_ECD_BlI_010()
            : base("Sp_ECD_BlI_010", "sp0106_ECD_BlI_010")
        {
        }

    }

}
