/*
 * Binds the stored procedure Sp_ECD_BlJ_800 to the base class and declares no parameter fields of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.SpedContabil
{
    public class sp0128_ECD_BlJ_800 : TaxOneStoredProcedure
    {
        public sp0128_ECD_BlJ_800() : base("Sp_ECD_BlJ_800", "sp0128_ECD_BlJ_800")
        {
        }
    }
}
