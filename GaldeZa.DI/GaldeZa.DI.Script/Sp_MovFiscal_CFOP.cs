/*
 * Derives from TaxOneStoredProcedure; the base constructor gets "Sp_MovFiscal_CFOP" both as the
 * name and as the sole array entry.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class Sp_MovFiscal_CFOP : TaxOneStoredProcedure
    { 
        public Sp_MovFiscal_CFOP()
            : base("Sp_MovFiscal_CFOP", new string[] { "Sp_MovFiscal_CFOP" })
        {

        }
    }
}
