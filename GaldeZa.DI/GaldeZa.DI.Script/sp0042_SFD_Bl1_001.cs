/*
 * Internal to this assembly; passes Sp_SFD_Bl1_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0042_SFD_Bl1_001 : TaxOneStoredProcedure
    {
        public sp0042_SFD_Bl1_001()
            : base("Sp_SFD_Bl1_001", "sp0042_SFD_Bl1_001")
        {
        }
    }
}
