/*
 * Binds the base class to FillString and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0000_FillString : GaldeZaStoredProcedure
    {
        public sp0000_FillString() : base("FillString", new[] { "sp0000_FillString" })
        {

        }
    }
}
