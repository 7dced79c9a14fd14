/*
 * Internal to this assembly; passes Sp_SFD_BlE_E990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0064_SFD_BlE_E990 : TaxOneStoredProcedure
    {
        public sp0064_SFD_BlE_E990()
            : base("Sp_SFD_BlE_E990", "sp0064_SFD_BlE_E990")
        {
        }
    }
}
