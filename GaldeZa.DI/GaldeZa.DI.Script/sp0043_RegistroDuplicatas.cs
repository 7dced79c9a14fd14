/*
 * Binds Sp_RegistroDuplicatas to one script name, with no parameters or overrides of its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0043_RegistroDuplicatas : TaxOneStoredProcedure
	{
        public sp0043_RegistroDuplicatas() : base("Sp_RegistroDuplicatas", new string[] { "sp0043_RegistroDuplicatas" })
        {
		}
	}
}
