/*
 * Internal to this assembly; passes Sp_SFD_BlE_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0056_SFD_BlE_001 : TaxOneStoredProcedure
    {
        public sp0056_SFD_BlE_001()
            : base("Sp_SFD_BlE_001", "sp0056_SFD_BlE_001")
        {
        }
    }
}
