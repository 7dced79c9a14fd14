/*
 * Public class passing Sp_SFD_BlC_C500 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0067_SFD_BlC_C500 : TaxOneStoredProcedure
    {
        public sp0067_SFD_BlC_C500()
            : base("Sp_SFD_BlC_C500", "sp0067_SFD_BlC_C500")
        {
        }
    }
}
