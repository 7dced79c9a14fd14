/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0190 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0037_SFD_Bl0_0190 : TaxOneStoredProcedure
    {
        public sp0037_SFD_Bl0_0190()
            : base("Sp_SFD_Bl0_0190", "sp0037_SFD_Bl0_0190")
        {
        }
    }
}
