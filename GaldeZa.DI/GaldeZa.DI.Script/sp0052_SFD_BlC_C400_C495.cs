/*
 * Internal subclass of TaxOneStoredProcedure that gives the base constructor
 * "sp_SFD_BlC_C400_C495" and a one-item array with its class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;


namespace GaldeZa.DI.Script
{
    internal class sp0052_SFD_BlC_C400_C495 : TaxOneStoredProcedure
    {
        public sp0052_SFD_BlC_C400_C495()
            : base("sp_SFD_BlC_C400_C495", new string[] { "sp0052_SFD_BlC_C400_C495" })
        {

        }
    }
}
