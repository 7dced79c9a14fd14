/*
 * Internal subclass of TaxOneStoredProcedure that gives the base constructor "Sp_SFD_BlC_C195" and
 * its own class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;


namespace GaldeZa.DI.Script
{
    internal class sp0052_SFD_BlC_C195 : TaxOneStoredProcedure
    {
        public sp0052_SFD_BlC_C195()
            : base("Sp_SFD_BlC_C195", new string[] { "sp0052_SFD_BlC_C195" })
        {

        }
    }
}
