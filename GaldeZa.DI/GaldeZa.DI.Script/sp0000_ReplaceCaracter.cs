/*
 * Binds the base class to ReplaceCaracter and declares no fields or behaviour of its own.
 */
namespace GaldeZa.DI.Script
{
    public class sp0000_ReplaceCaracter : GaldeZaStoredProcedure
    {
        public sp0000_ReplaceCaracter() : base("ReplaceCaracter", new[] { "sp0000_ReplaceCaracter" })
        {
            
        }
    }
}
