/*
 * Public class passing Sp_SFD_BlE_E111 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0076_SFD_BlE_E111 : TaxOneStoredProcedure
    {
        public sp0076_SFD_BlE_E111()
            : base("Sp_SFD_BlE_E111", "sp0076_SFD_BlE_E111")
        {
        }
    }
}
