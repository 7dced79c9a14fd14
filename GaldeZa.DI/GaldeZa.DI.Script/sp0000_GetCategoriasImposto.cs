/*
 * Derives from TaxOneStoredProcedure, passing the base constructor "GetCategoriasImposto" and a
 * one-item array holding the class's own name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

using TaxOne.Sefaz.Hub.DI;


namespace GaldeZa.DI.Script
{
    public class sp0000_GetCategoriasImposto : TaxOneStoredProcedure
    {
        public sp0000_GetCategoriasImposto()
            : base("GetCategoriasImposto", new string[] { "sp0000_GetCategoriasImposto" })
        {

        }
    }
}
