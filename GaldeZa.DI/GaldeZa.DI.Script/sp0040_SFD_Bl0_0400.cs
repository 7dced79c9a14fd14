/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0400 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0040_SFD_Bl0_0400 : TaxOneStoredProcedure
    {
        public sp0040_SFD_Bl0_0400()
            : base("Sp_SFD_Bl0_0400", "sp0040_SFD_Bl0_0400")
        {
        }
    }
}
