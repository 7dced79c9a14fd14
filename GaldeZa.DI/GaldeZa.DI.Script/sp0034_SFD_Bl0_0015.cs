/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0015 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class  sp0034_SFD_Bl0_0015 : TaxOneStoredProcedure
    {
        public sp0034_SFD_Bl0_0015()
            : base("Sp_SFD_Bl0_0015", "sp0034_SFD_Bl0_0015")
        {
        }
    }
}
