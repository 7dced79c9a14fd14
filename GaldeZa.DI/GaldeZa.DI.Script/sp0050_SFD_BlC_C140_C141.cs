/*
 * Internal to this assembly; passes Sp_SFD_BlC_C140_C141 and its class name to the base.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0050_SFD_BlC_C140_C141 : TaxOneStoredProcedure
    {
        public sp0050_SFD_BlC_C140_C141()
            : base("Sp_SFD_BlC_C140_C141", "sp0050_SFD_BlC_C140_C141")
        {
        }
    }
}
