/*
 * Derives from TaxOneStoredProcedure, handing the base constructor "HashCodeMD5NF" and a one-item
 * array with the class name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;

namespace GaldeZa.DI.Script
{
    public class sp0000_2_HashCodeMD5NF : TaxOneStoredProcedure
    {
        public sp0000_2_HashCodeMD5NF()
            : base("HashCodeMD5NF", new string[] { "sp0000_2_HashCodeMD5NF" })
        {

        }
    }
}
