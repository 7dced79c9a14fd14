/*
 * Passes Sp_ECD_BlI_250 and sp0113_ECD_BlI_250 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0113_ECD_BlI_250 : TaxOneStoredProcedure
    {
        public sp0113_ECD_BlI_250()
            : base("Sp_ECD_BlI_250", "sp0113_ECD_BlI_250")
        {
        }

    }

}
