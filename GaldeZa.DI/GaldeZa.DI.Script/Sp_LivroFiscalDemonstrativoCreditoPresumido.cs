/*
 * Declares a stored-procedure wrapper with no fields, giving the base only the procedure name and
 * a one-entry array holding this class's name.
 */
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;

namespace GaldeZa.DI.Script
{
    public class sp0058_LivroFiscalDemonstrativoCreditoPresumido : TaxOneStoredProcedure
    {
        public sp0058_LivroFiscalDemonstrativoCreditoPresumido()
            : base("LivroFiscalDemonstrativoCreditoPresumido", new string[] { "sp0058_LivroFiscalDemonstrativoCreditoPresumido" })
        { }
    }
}
