/*
 * Internal to this assembly; passes Sp_SFD_BlE_E500 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0061_SFD_BlE_E500 : TaxOneStoredProcedure
    {
        public sp0061_SFD_BlE_E500()
            : base("Sp_SFD_BlE_E500", "sp0061_SFD_BlE_E500")
        {
        }
    }
}
