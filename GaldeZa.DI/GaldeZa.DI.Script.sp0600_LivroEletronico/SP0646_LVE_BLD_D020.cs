/*
 * Passes the names Sp_LVE_BLD_D020 and Sp_0628_1_LVE_BLD_D020 to TaxOneStoredProcedure and adds
 * nothing more.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.sp0600_LivroEletronico
{
    public class sp0646_LVE_BLD_D020 : TaxOneStoredProcedure
    {
        public sp0646_LVE_BLD_D020()
            : base("Sp_LVE_BLD_D020", "Sp_0628_1_LVE_BLD_D020")
        {
        }

    }
}
