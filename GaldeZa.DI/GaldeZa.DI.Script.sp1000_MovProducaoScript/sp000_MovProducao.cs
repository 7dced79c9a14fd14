/*
 * Declares two procedure wrappers, each passing only a pair of name strings to the
 * TaxOneStoredProcedure base constructor.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.sp1000_MovProducaoScript
{
    public class sp000_MovProducao : TaxOneStoredProcedure
    {
        public sp000_MovProducao() : base("Sp_MovProducao", "sp000_MovProducao") { }
    }


    public class sp001_LivroFiscalProducaoP3 : TaxOneStoredProcedure
    {
        public sp001_LivroFiscalProducaoP3() : base("Sp_LivroFiscalProducao_P3", "sp001_LivroFiscalProducao_P3") { }
    }
}
