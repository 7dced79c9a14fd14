/*
 * Internal binding of Sp_ImpostosRetidosDeTerceiros to one script name, usable only inside this
 * assembly.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0545_ImpostosRetidosDeTerceiros : TaxOneStoredProcedure
	{
        public sp0545_ImpostosRetidosDeTerceiros() : base("Sp_ImpostosRetidosDeTerceiros", new string[] { "sp0545_ImpostosRetidosDeTerceiros" })
        {
		}
	}
}
