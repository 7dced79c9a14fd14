/*
 * Internal to this assembly; passes Sp_SFD_Bl9_9999 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0047_SFD_Bl9_9999 : TaxOneStoredProcedure
    {
        public sp0047_SFD_Bl9_9999()
            : base("Sp_SFD_Bl9_9999", "sp0047_SFD_Bl9_9999")
        {
        }
    }
}
