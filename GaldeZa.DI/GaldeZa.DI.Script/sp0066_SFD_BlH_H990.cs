/*
 * Internal to this assembly; passes Sp_SFD_BlH_H990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0066_SFD_BlH_H990 : TaxOneStoredProcedure
    {
        public sp0066_SFD_BlH_H990()
            : base("Sp_SFD_BlH_H990", "sp0066_SFD_BlH_H990")
        {
        }
    }
}
