/*
 * Internal to this assembly; passes Sp_SFD_BlD_D990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0055_SFD_BlD_D990 : TaxOneStoredProcedure
    {
        public sp0055_SFD_BlD_D990()
            : base("Sp_SFD_BlD_D990", "sp0055_SFD_BlD_D990")
        {
        }
    }
}
