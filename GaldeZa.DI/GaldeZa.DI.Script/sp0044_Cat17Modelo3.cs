/*
 * Binds Sp_Cat17Modelo3 to one script name, adding nothing else.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0044_Cat17Modelo3 : TaxOneStoredProcedure
	{
        public sp0044_Cat17Modelo3() : base("Sp_Cat17Modelo3", new string[] { "sp0044_Cat17Modelo3" })
        {
		}
	}
}
