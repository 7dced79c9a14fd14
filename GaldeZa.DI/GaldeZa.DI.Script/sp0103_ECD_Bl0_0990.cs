/*
 * Passes Sp_ECD_Bl0_0990 and sp0103_ECD_Bl0_0990 to TaxOneStoredProcedure; declares no members of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0103_ECD_Bl0_0990 : TaxOneStoredProcedure
    {
        public sp0103_ECD_Bl0_0990()
            : base("Sp_ECD_Bl0_0990", "sp0103_ECD_Bl0_0990")
        {
        }

    }

}
