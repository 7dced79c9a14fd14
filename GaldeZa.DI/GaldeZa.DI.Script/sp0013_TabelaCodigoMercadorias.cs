/*
 * Binds the base class to Sp_TabelaCodiMercadorias and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0013_TabelaCodigoMercadorias : GaldeZaStoredProcedure
    {
        public sp0013_TabelaCodigoMercadorias() : base("Sp_TabelaCodiMercadorias", new[] { "sp0013_TabelaCodigoMercadorias" })
        {

        }
    }
}
