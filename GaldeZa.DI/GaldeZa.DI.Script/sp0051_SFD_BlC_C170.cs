/*
 * Internal to this assembly; passes Sp_SFD_BlC_C170 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0051_SFD_BlC_C170 : TaxOneStoredProcedure
    {
        public sp0051_SFD_BlC_C170()
            : base("Sp_SFD_BlC_C170", "sp0051_SFD_BlC_C170")
        {
        }
    }
}
