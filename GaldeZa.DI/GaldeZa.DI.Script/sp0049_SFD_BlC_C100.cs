/*
 * Internal to this assembly; passes Sp_SFD_BlC_C100 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0049_SFD_BlC_C100 : TaxOneStoredProcedure
    {
        public sp0049_SFD_BlC_C100()
            : base("Sp_SFD_BlC_C100", "sp0049_SFD_BlC_C100")
        {
        }
    }
}
