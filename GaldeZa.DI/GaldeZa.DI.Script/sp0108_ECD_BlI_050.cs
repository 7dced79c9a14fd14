/*
 * Passes Sp_ECD_BlI_050 and sp0108_ECD_BlI_050 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0108_ECD_BlI_050 : TaxOneStoredProcedure
    {
        public sp0108_ECD_BlI_050()
            : base("Sp_ECD_BlI_050", "sp0108_ECD_BlI_050")
        {
        }

    }

}
