/*
 * Internal to this assembly; passes Sp_SFD_BlC_C990 and its class name onward.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0053_SFD_BlC_C990 : TaxOneStoredProcedure
    {
        public sp0053_SFD_BlC_C990()
            : base("Sp_SFD_BlC_C990", "sp0053_SFD_BlC_C990")
        {
        }
    }
}
