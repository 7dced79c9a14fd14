/*
 * Internal to this assembly; passes Sp_SFD_BlE_E116 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0059_SFD_BlE_E116 : TaxOneStoredProcedure
    {
        public sp0059_SFD_BlE_E116()
            : base("Sp_SFD_BlE_E116", "sp0059_SFD_BlE_E116")
        {
        }
    }
}
