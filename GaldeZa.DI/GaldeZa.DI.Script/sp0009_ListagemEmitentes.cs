/*
 * Binds the base class to sp_ListagemEmitentes and declares no fields or behaviour.
 */
namespace GaldeZa.DI.Script
{
    public class sp0009_ListagemEmitentes : GaldeZaStoredProcedure
    {
        public sp0009_ListagemEmitentes() : base("sp_ListagemEmitentes", new[] { "sp0009_ListagemEmitentes" })
        {

        }
    }
}
