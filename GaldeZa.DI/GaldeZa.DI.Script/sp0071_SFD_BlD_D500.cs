/*
 * Public class passing Sp_SFD_BlD_D500 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0071_SFD_BlD_D500 : TaxOneStoredProcedure
    {
        public sp0071_SFD_BlD_D500()
            : base("Sp_SFD_BlD_D500", "sp0071_SFD_BlD_D500")
        {
        }
    }
}
