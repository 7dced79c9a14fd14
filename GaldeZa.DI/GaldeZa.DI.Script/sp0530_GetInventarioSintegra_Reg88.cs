/*
 * Derives from TaxOneStoredProcedure, passing "GetInventario_Sintegra88" and a one-item array
 * holding the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0530_GetInventarioSintegra_Reg88 : TaxOneStoredProcedure
    {
        public sp0530_GetInventarioSintegra_Reg88()
            : base("GetInventario_Sintegra88", new string[] { "sp0530_GetInventarioSintegra_Reg88" })
        {

        }
    }
}
