/*
 * Binds the base class to Sp_DPI and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0022_DPI : GaldeZaStoredProcedure
    {
        public sp0022_DPI() : base("Sp_DPI", new[] { "sp0022_DPI" })
        {

        }
    }
}
