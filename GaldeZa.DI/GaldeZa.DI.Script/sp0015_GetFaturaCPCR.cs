/*
 * Binds the base class to sp_GetFaturaCPCR and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0015_GetFaturaCPCR : GaldeZaStoredProcedure
    {
        public sp0015_GetFaturaCPCR() : base("sp_GetFaturaCPCR", new[] { "sp0015_GetFaturaCPCR" })
        {

        }
    }
}
