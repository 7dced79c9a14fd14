/*
 * Public class passing Sp_SFD_BlH_005 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0075_SFD_BlH_005 : TaxOneStoredProcedure
    {
        public sp0075_SFD_BlH_005()
            : base("Sp_SFD_BlH_005", "sp0075_SFD_BlH_005")
        {
        }
    }
}
