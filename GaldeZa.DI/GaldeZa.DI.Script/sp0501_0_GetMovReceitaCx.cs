/*
 * Derives from TaxOneStoredProcedure, passing "GetMovReceitaCx" and a one-item array holding the
 * class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0501_0_GetMovReceitaCx : TaxOneStoredProcedure
    {
        public sp0501_0_GetMovReceitaCx()
            : base("GetMovReceitaCx", new string[] { "sp0501_0_GetMovReceitaCx" })
        {

        }
    }
}
