/*
 * Passes Sp_ECD_BlJ_005 and sp0125_ECD_BlJ_005 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0125_ECD_BlJ_005 : TaxOneStoredProcedure
    {
        public sp0125_ECD_BlJ_005()
            : base("Sp_ECD_BlJ_005", "sp0125_ECD_BlJ_005")
        {
        }

    }

}
