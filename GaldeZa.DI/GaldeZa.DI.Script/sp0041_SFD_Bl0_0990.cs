/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0041_SFD_Bl0_0990 : TaxOneStoredProcedure
    {
        public sp0041_SFD_Bl0_0990()
            : base("Sp_SFD_Bl0_0990", "sp0041_SFD_Bl0_0990")
        {
        }
    }
}
