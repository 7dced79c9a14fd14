/*
 * Internal to this assembly; passes Sp_SFD_Bl9_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0044_SFD_Bl9_001 : TaxOneStoredProcedure
    {
        public sp0044_SFD_Bl9_001()
            : base("Sp_SFD_Bl9_001", "sp0044_SFD_Bl9_001")
        {
        }
    }
}
