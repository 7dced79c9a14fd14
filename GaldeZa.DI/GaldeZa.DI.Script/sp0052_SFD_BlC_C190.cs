/*
 * Internal to this assembly; passes Sp_SFD_BlC_C190 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0052_SFD_BlC_C190 : TaxOneStoredProcedure
    {
        public sp0052_SFD_BlC_C190()
            : base("Sp_SFD_BlC_C190", "sp0052_SFD_BlC_C190")
        {
        }
    }
}
