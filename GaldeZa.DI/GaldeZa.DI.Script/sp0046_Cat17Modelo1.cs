/*
 * Binds Sp_Cat17Modelo1 to one script name, adding nothing else.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0046_Cat17Modelo1 : TaxOneStoredProcedure
	{
        public sp0046_Cat17Modelo1() : base("Sp_Cat17Modelo1", new string[] { "sp0046_Cat17Modelo1" })
        {
		}
	}
}
