/*
 * Passes Sp_ECD_BlJ_990 and sp0117_ECD_BlJ_990 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0117_ECD_BlJ_990 : TaxOneStoredProcedure
    {
        public sp0117_ECD_BlJ_990()
            : base("Sp_ECD_BlJ_990", "sp0117_ECD_BlJ_990")
        {
        }

    }
}
