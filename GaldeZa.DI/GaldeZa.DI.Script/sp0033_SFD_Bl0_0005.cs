/*
 * Internal to this assembly; passes Sp_SFD_Bl0_0005 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0033_SFD_Bl0_0005 : TaxOneStoredProcedure
    {
        public sp0033_SFD_Bl0_0005()
            : base("Sp_SFD_Bl0_0005", "sp0033_SFD_Bl0_0005")
        {
        }
    }
}
