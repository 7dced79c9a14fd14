/*
 * Passes Sp_ECD_BlI_001 and sp0104_ECD_BlI_001 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0104_ECD_BlI_001 : TaxOneStoredProcedure
    {
        public sp0104_ECD_BlI_001()
            : base("Sp_ECD_BlI_001", "sp0104_ECD_BlI_001")
        {
        }

    }

}
