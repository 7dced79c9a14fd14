/*
 * Passes Sp_IntegraReducaoCashOne and its class name to TaxOneStoredProcedure; declares no
 * parameters.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0400_IntegraReducaoCashOne : TaxOneStoredProcedure
    {
        public sp0400_IntegraReducaoCashOne() : base("Sp_IntegraReducaoCashOne", "sp0400_IntegraReducaoCashOne")
        {
        }
    }
}
