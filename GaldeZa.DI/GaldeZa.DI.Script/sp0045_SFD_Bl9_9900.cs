/*
 * Internal to this assembly; passes Sp_SFD_Bl9_9900 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0045_SFD_Bl9_9900 : TaxOneStoredProcedure
    {
        public sp0045_SFD_Bl9_9900()
            : base("Sp_SFD_Bl9_9900", "sp0045_SFD_Bl9_9900")
        {
        }
    }
}
