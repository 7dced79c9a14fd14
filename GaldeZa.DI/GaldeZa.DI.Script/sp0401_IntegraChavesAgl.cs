/*
 * Derives from TaxOneStoredProcedure, passing the base constructor "Sp_IntegraChavesAgl" and a
 * one-item array holding the class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;
using static Obberel.DI.Log;
using SAPbobsCOM;


namespace GaldeZa.DI.Script
{
    public class sp0401_IntegraChavesAgl : TaxOneStoredProcedure
    {
        public sp0401_IntegraChavesAgl()
            : base("Sp_IntegraChavesAgl", new string[] { "sp0401_IntegraChavesAgl" })
        {

        }
    }
}
