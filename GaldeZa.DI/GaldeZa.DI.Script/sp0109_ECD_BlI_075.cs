/*
 * Passes Sp_ECD_BlI_075 and sp0109_ECD_BlI_075 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0109_ECD_BlI_075 : TaxOneStoredProcedure
    {
        public sp0109_ECD_BlI_075()
            : base("Sp_ECD_BlI_075", "sp0109_ECD_BlI_075")
        {
        }

    }

}
