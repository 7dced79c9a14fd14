/*
 * Passes Sp_GetRelFinanceiro and sp0029_GetRelFinanceiro to the TaxOneStoredProcedure base;
 * nothing else is declared.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0029_GetRelFinanceiro : TaxOneStoredProcedure
    {
        public sp0029_GetRelFinanceiro()
            : base("Sp_GetRelFinanceiro", "sp0029_GetRelFinanceiro")
        {
        }

    }
 }
