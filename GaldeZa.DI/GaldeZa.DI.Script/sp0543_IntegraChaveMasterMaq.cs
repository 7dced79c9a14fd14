/*
 * Derives from TaxOneStoredProcedure, passing "Sp_IntegraChaveMasterMaq" and a one-item array
 * holding the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0543_IntegraChaveMasterMaq : TaxOneStoredProcedure
    {
        public sp0543_IntegraChaveMasterMaq()
            : base("Sp_IntegraChaveMasterMaq", new string[] { "sp0543_IntegraChaveMasterMaq" })
        {

        }
    }
}
