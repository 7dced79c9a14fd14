/*
 * Binds Sp_ECD_BlJ_935 to one script name, with nothing added.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0129_ECD_BlJ_935 : TaxOneStoredProcedure
	{
        public sp0129_ECD_BlJ_935() : base("Sp_ECD_BlJ_935", new string[] { "sp0129_ECD_BlJ_935" })
        {
		}
	}
}
