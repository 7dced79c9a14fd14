/*
 * Public class passing Sp_SFD_BlC_C590 and its class name to TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0068_SFD_BlC_C590 : TaxOneStoredProcedure
    {
        public sp0068_SFD_BlC_C590()
            : base("Sp_SFD_BlC_C590", "sp0068_SFD_BlC_C590")
        {
        }
    }
}
