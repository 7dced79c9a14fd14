/*
 * Declares two internal TaxOneStoredProcedure subclasses that differ only in suffix: the _2 class
 * passes "Sp_SFD_BlE_E200_E210_E250_R2" with its own name, and the _1 class passes the R1 name
 * with its own name.
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;



namespace GaldeZa.DI.Script
{
    internal class sp0060_SFD_BlE_E200_E210_E250_2 : TaxOneStoredProcedure
    {
        public sp0060_SFD_BlE_E200_E210_E250_2()
            : base("Sp_SFD_BlE_E200_E210_E250_R2", new string[] { "sp0060_SFD_BlE_E200_E210_E250_2" })
        {

        }
    }

    internal class sp0060_SFD_BlE_E200_E210_E250_1 : TaxOneStoredProcedure
    {
        public sp0060_SFD_BlE_E200_E210_E250_1()
            : base("Sp_SFD_BlE_E200_E210_E250_R1", new string[] { "sp0060_SFD_BlE_E200_E210_E250_1" })
        {

        }
    }


}
