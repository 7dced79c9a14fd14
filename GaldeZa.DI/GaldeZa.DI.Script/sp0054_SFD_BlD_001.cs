/*
 * Internal to this assembly; passes Sp_SFD_BlD_001 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0054_SFD_BlD_001 : TaxOneStoredProcedure
    {
        public sp0054_SFD_BlD_001()
            : base("Sp_SFD_BlD_001", "sp0054_SFD_BlD_001")
        {
        }
    }
}
