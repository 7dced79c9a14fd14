/*
 * Binds the base class to sp_RegistroInventario with the single entry sp0007_2_RegistroInventario
 * and declares nothing else.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Users;

namespace GaldeZa.DI.Script
{
    public class sp0007_999_RegistroInventario : GaldeZaStoredProcedure
    {
        public sp0007_999_RegistroInventario() : base("sp_RegistroInventario", new[] { "sp0007_2_RegistroInventario" })
        {

        }        
    }
}
