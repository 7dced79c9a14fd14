/*
 * Internal subclass of TaxOneStoredProcedure that gives the base constructor "Sp_SFD_Bl0_0460" and
 * its own class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;


namespace GaldeZa.DI.Script
{
    internal class sp0040_SFD_Bl0_0460 : TaxOneStoredProcedure
    {
        public sp0040_SFD_Bl0_0460()
            : base("Sp_SFD_Bl0_0460", new string[] { "sp0040_SFD_Bl0_0460" })
        {

        }
    }
}
