/*
 * Binds Sp_Cat17Modelo5 to one script name, adding nothing else.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0045_Cat17Modelo5 : TaxOneStoredProcedure
	{
        public sp0045_Cat17Modelo5() : base("Sp_Cat17Modelo5", new string[] { "sp0045_Cat17Modelo5" })
        {
		}
	}
}
