/*
 * Internal to this assembly; passes Sp_SFD_BlC_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0048_SFD_BlC_001 : TaxOneStoredProcedure
    {
        public sp0048_SFD_BlC_001()
            : base("Sp_SFD_BlC_001", "sp0048_SFD_BlC_001")
        {
        }
    }
}
