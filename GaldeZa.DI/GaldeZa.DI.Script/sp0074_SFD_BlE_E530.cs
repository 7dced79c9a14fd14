/*
 * Public class passing Sp_SFD_BlE_E530 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0074_SFD_BlE_E530 : TaxOneStoredProcedure
    {
        public sp0074_SFD_BlE_E530()
            : base("Sp_SFD_BlE_E530", "sp0074_SFD_BlE_E530")
        {
        }
    }
}
