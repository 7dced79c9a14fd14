/*
 * Binds the base class to Sp_GetUF and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0018_GetUF : GaldeZaStoredProcedure
    {
        public sp0018_GetUF() : base("Sp_GetUF", new[] { "sp0018_GetUF" })
        {

        }
    }
}
