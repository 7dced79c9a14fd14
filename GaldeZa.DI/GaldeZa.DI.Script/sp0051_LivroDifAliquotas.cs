/*
 * Derives from TaxOneStoredProcedure, passing "sp_LivroDifAliquotas" and a one-item array holding
 * the class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0051_LivroDifAliquotas : TaxOneStoredProcedure
    {
        public sp0051_LivroDifAliquotas()
            : base("sp_LivroDifAliquotas", new string[] { "sp0051_LivroDifAliquotas" })
        {

        }
    }
}
