/*
 * Internal to this assembly; passes Sp_SFD_Bl9_9990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0046_SFD_Bl9_9990 : TaxOneStoredProcedure
    {
        public sp0046_SFD_Bl9_9990()
            : base("Sp_SFD_Bl9_9990", "sp0046_SFD_Bl9_9990")
        {
        }
    }
}
