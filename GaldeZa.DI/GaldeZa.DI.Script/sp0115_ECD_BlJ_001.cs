/*
 * Passes Sp_ECD_BlJ_001 and sp0115_ECD_BlJ_001 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0115_ECD_BlJ_001 : TaxOneStoredProcedure
    {
        public sp0115_ECD_BlJ_001()
            : base("Sp_ECD_BlJ_001", "sp0115_ECD_BlJ_001")
        {
        }

    }
}
