/*
 * Derives from TaxOneStoredProcedure, passing "AtualizaIndices" and a one-item array holding the
 * class name to the base constructor.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp9999_AtualizaIndices : TaxOneStoredProcedure
    {
        public sp9999_AtualizaIndices()
            : base("AtualizaIndices", new string[] { "sp9999_AtualizaIndices" })
        {

        }
    }
}
