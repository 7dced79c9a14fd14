/*
 * Binds Sp_LivroFiscalConferencia to its single script name, adding no parameters or overrides.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0006_LivroFiscalConferencia : TaxOneStoredProcedure
	{
        public sp0006_LivroFiscalConferencia() : base("Sp_LivroFiscalConferencia", new string[] { "sp0006_LivroFiscalConferencia" })
        {
		}
	}
}
