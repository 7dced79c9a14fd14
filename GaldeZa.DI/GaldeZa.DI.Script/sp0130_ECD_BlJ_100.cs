/*
 * Binds Sp_ECD_BlI_100 to the script name sp0130_ECD_BlI_100, with nothing added.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0130_ECD_BlJ_100 : TaxOneStoredProcedure
	{
        public sp0130_ECD_BlJ_100() : base("Sp_ECD_BlI_100", new string[] { "sp0130_ECD_BlI_100" })
        {
		}
	}
}
