/*
 * Passes Sp_ECD_BlI_355 and sp0123_ECD_BlI_355 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0123_ECD_BlI_355 : TaxOneStoredProcedure
    {
        public sp0123_ECD_BlI_355()
            : base("Sp_ECD_BlI_355", "sp0123_ECD_BlI_355")
        {
        }

    }
}
