/*
 * Public class passing Sp_SFD_Bl0_000 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0032_SFD_Bl0_000 : TaxOneStoredProcedure
    {
        public sp0032_SFD_Bl0_000()
            : base("Sp_SFD_Bl0_000", "sp0032_SFD_Bl0_000")
        {
        }
    }

}
