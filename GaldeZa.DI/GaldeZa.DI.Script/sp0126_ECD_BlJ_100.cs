/*
 * Passes Sp_ECD_BlJ_100 and sp0126_ECD_BlJ_100 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0126_ECD_BlJ_100 : TaxOneStoredProcedure
    {
        public sp0126_ECD_BlJ_100()
            : base("Sp_ECD_BlJ_100", "sp0126_ECD_BlJ_100")
        {
        }

    }

}
