/*
 * Public class passing Sp_SFD_BlD_D190 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0070_SFD_BlD_D190 : TaxOneStoredProcedure
    {
        public sp0070_SFD_BlD_D190()
            : base("Sp_SFD_BlD_D190", "sp0070_SFD_BlD_D190")
        {
        }
    }
}
