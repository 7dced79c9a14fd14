/*
 * Internal to this assembly; passes Sp_SFD_BlE_E510 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0062_SFD_BlE_E510 : TaxOneStoredProcedure
    {
        public sp0062_SFD_BlE_E510()
            : base("Sp_SFD_BlE_E510", "sp0062_SFD_BlE_E510")
        {
        }
    }
}
