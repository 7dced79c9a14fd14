/*
 * Internal to this assembly; passes Sp_SFD_BlE_E110 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0058_SFD_BlE_E110 : TaxOneStoredProcedure
    {
        public sp0058_SFD_BlE_E110()
            : base("Sp_SFD_BlE_E110", "sp0058_SFD_BlE_E110")
        {
        }
    }
}
