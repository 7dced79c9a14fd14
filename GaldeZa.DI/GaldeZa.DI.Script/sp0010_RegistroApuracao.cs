/*
 * Binds the base class to sp_RegistroApuracao and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0010_RegistroApuracao : GaldeZaStoredProcedure
    {
        public sp0010_RegistroApuracao() : base("sp_RegistroApuracao", new[] { "sp0010_RegistroApuracao" })
        {
        }
    }
}
