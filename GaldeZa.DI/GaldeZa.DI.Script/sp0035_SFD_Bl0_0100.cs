/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0100 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0035_SFD_Bl0_0100 : TaxOneStoredProcedure
    {
        public sp0035_SFD_Bl0_0100()
            : base("Sp_SFD_Bl0_0100", "sp0035_SFD_Bl0_0100")
        {
        }
    }
}
