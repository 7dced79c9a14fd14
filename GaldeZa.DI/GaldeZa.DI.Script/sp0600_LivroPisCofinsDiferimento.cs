/*
 * Internal binding of GetDiferimentoPisCofins to one script name, adding no parameters and usable
 * only inside this assembly.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0600_LivroPisCofinsDiferimento : TaxOneStoredProcedure
	{
        public sp0600_LivroPisCofinsDiferimento() : base("GetDiferimentoPisCofins", new string[] { "sp0600_LivroPisCofinsDiferimento" })
        {
		}
	}
}
