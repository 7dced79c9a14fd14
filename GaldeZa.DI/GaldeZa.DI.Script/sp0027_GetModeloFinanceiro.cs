/*
 * Hands the Sp_GetModeloFinanceiro and sp0027_GetModeloFinanceiro names to TaxOneStoredProcedure
 * and adds no parameters of its own.
 */
using Obberel.DI;
using System.Data.SqlClient;

namespace GaldeZa.DI.Script
{
    public class sp0027_GetModeloFinanceiro : TaxOneStoredProcedure
    {
        public sp0027_GetModeloFinanceiro()
            : base("Sp_GetModeloFinanceiro", "sp0027_GetModeloFinanceiro")
        {
        }

    }

}
