/*
 * Passes Sp_ECD_BlI_200 and sp0112_ECD_BlI_200 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0112_ECD_BlI_200 : TaxOneStoredProcedure
    {
        public sp0112_ECD_BlI_200()
            : base("Sp_ECD_BlI_200", "sp0112_ECD_BlI_200")
        {
        }

    }

}
