/*
 * Passes Sp_ECD_BlI_030 and sp0107_ECD_BlI_030 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0107_ECD_BlI_030 : TaxOneStoredProcedure
    {
        public sp0107_ECD_BlI_030()
            : base("Sp_ECD_BlI_030", "sp0107_ECD_BlI_030")
        {
        }

    }

}
