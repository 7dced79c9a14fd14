/*
 * Binds the base class to GetModelo and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0000_GetModelo : GaldeZaStoredProcedure
    {
        public sp0000_GetModelo() : base("GetModelo", new[] { "sp0000_GetModelo" })
        {

        }
    }
}
