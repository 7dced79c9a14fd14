/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0200 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0039_SFD_Bl0_0200 : TaxOneStoredProcedure
    {
        public sp0039_SFD_Bl0_0200()
            : base("Sp_SFD_Bl0_0200", "sp0039_SFD_Bl0_0200")
        {
        }
    }
}
