/*
 * Public class passing Sp_SFD_BlD_D100 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0069_SFD_BlD_D100 : TaxOneStoredProcedure
    {
        public sp0069_SFD_BlD_D100()
            : base("Sp_SFD_BlD_D100", "sp0069_SFD_BlD_D100")
        {
        }
    }
}
