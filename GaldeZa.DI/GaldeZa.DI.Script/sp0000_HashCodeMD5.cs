/*
 * Derives from TaxOneStoredProcedure, handing the base constructor "HashCodeMD5" and a one-item
 * array with the class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0000_1_HashCodeMD5 : TaxOneStoredProcedure
    {
        public sp0000_1_HashCodeMD5()
            : base("HashCodeMD5", new string[] { "sp0000_1_HashCodeMD5" })
        {

        }
    }
}
