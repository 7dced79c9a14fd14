/*
 * Declares two internal TaxOneStoredProcedure subclasses, each passing the base constructor a name
 * and a one-item array: "Sp_SFD_BlD_D197" with "sp0070_SFD_BlD_D197", and "Sp_SFD_BlD_D195" with
 * "sp0070_SFD_BlD_D195".
 */
using Obberel.DI;
using Obberel.DI.B1.Users;
using Obberel.DI.B1.Helpers;


namespace GaldeZa.DI.Script
{
    internal class sp0070_SFD_BlD_D197 : TaxOneStoredProcedure
    {
        public sp0070_SFD_BlD_D197()
            : base("Sp_SFD_BlD_D197", new string[] { "sp0070_SFD_BlD_D197" })
        {

        }
    }

    internal class sp0070_SFD_BlD_195 : TaxOneStoredProcedure
    {
        public sp0070_SFD_BlD_195()
            : base("Sp_SFD_BlD_D195", new string[] { "sp0070_SFD_BlD_D195" })
        {

        }
    }
}
