/*
 * Binds the base class to sp_AjustaRateio and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0021_AjustaRateio : GaldeZaStoredProcedure
    {
        public sp0021_AjustaRateio() : base("sp_AjustaRateio", new[] { "sp0021_AjustaRateio" })
        {
        }
    }
}
