/*
 * Passes Sp_ECD_BlI_990 and sp0114_ECD_BlI_990 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0114_ECD_BlI_990 : TaxOneStoredProcedure
    {
        public sp0114_ECD_BlI_990()
            : base("Sp_ECD_BlI_990", "sp0114_ECD_BlI_990")
        {
        }

    }
}
