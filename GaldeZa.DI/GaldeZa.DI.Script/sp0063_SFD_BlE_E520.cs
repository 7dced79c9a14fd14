/*
 * Internal to this assembly; passes Sp_SFD_BlE_E520 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0063_SFD_BlE_E520 : TaxOneStoredProcedure
    {
        public sp0063_SFD_BlE_E520()
            : base("Sp_SFD_BlE_E520", "sp0063_SFD_BlE_E520")
        {
        }
    }
}
