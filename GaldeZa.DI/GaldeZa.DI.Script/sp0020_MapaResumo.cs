/*
 * Binds the base class to Sp_MapaResumo and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0020_MapaResumo : GaldeZaStoredProcedure
    {
        public sp0020_MapaResumo() : base("Sp_MapaResumo", new[] { "sp0020_MapaResumo" })
        {
        }
    }
}
