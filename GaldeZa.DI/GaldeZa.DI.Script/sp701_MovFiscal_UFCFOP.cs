/*
 * Derives from TaxOneStoredProcedure, passing "Sp_MovFiscal_UFCFOP" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp701_MovFiscal_UFCFOP : TaxOneStoredProcedure
    {
        public sp701_MovFiscal_UFCFOP()
            : base("Sp_MovFiscal_UFCFOP", new string[] { "sp701_MovFiscal_UFCFOP" })
        {

        }
    }
}
