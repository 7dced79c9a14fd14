/*
 * Derives from TaxOneStoredProcedure, passing "sp_FaturamentoFiscal" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0052_FaturamentoFiscal : TaxOneStoredProcedure
    {
        public sp0052_FaturamentoFiscal()
            : base("sp_FaturamentoFiscal", new string[] { "sp0052_FaturamentoFiscal" })
        {

        }
    }
}
