/*
 * Binds the base class to RemoveAcento and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0000_RemoveAcento : GaldeZaStoredProcedure
    {
        public sp0000_RemoveAcento() : base("RemoveAcento", new[] { "sp0000_RemoveAcento" })
        {

        }
    }
}
