/*
 * Internal to this assembly; passes Sp_SFD_BlH_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0065_SFD_BlH_001 : TaxOneStoredProcedure
    {
        public sp0065_SFD_BlH_001()
            : base("Sp_SFD_BlH_001", "sp0065_SFD_BlH_001")
        {
        }
    }
}
