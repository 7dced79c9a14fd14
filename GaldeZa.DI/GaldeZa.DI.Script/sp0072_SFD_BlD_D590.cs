/*
 * Public class passing Sp_SFD_BlD_D590 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0072_SFD_BlD_D590 : TaxOneStoredProcedure
    {
        public sp0072_SFD_BlD_D590()
            : base("Sp_SFD_BlD_D590", "sp0072_SFD_BlD_D590")
        {
        }
    }
}
