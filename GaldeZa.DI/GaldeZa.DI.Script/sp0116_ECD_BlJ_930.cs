/*
 * Passes Sp_ECD_BlJ_930 and sp0116_ECD_BlJ_930 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0116_ECD_BlJ_930 : TaxOneStoredProcedure
    {
        public sp0116_ECD_BlJ_930()
            : base("Sp_ECD_BlJ_930", "sp0116_ECD_BlJ_930")
        {
        }

    }
}
