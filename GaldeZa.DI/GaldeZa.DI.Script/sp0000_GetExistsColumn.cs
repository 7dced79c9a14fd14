/*
 * Binds the GetExistsColumn procedure to one script name and adds no parameters.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0000_GetExistsColumn : TaxOneStoredProcedure
	{
        public sp0000_GetExistsColumn() : base("GetExistsColumn", new string[] { "sp0000_GetExistsColumn" })
        {
		}
	}
}
