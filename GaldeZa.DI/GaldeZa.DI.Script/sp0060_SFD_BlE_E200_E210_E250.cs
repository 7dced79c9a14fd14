/*
 * Internal to this assembly; passes Sp_SFD_BlE_E200_E210_E250 and its class name to
 * TaxOneStoredProcedure.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    internal class sp0060_SFD_BlE_E200_E210_E250 : TaxOneStoredProcedure
    {
        public sp0060_SFD_BlE_E200_E210_E250()
            : base("Sp_SFD_BlE_E200_E210_E250", "sp0060_SFD_BlE_E200_E210_E250")
        {
        }
    }
}
