/*
 * Internal to this assembly; passes Sp_SFD_BlE_E100 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0057_SFD_BlE_E100 : TaxOneStoredProcedure
    {
        public sp0057_SFD_BlE_E100()
            : base("Sp_SFD_BlE_E100", "sp0057_SFD_BlE_E100")
        {
        }
    }
}
