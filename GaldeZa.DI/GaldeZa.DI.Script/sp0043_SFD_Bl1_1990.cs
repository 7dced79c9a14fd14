/*
 * Internal to this assembly; passes Sp_SFD_Bl1_1990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0043_SFD_Bl1_1990 : TaxOneStoredProcedure
    {
        public sp0043_SFD_Bl1_1990()
            : base("Sp_SFD_Bl1_1990", "sp0043_SFD_Bl1_1990")
        {
        }
    }
}
