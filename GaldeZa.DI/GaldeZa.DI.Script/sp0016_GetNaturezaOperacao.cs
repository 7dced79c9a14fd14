/*
 * Binds the base class to Sp_GetNaturezaOperacao. The class is internal to this assembly and
 * declares nothing else.
 */
namespace GaldeZa.DI.Script
{
    class sp0016_GetNaturezaOperacao : GaldeZaStoredProcedure
    {
        public sp0016_GetNaturezaOperacao() : base("Sp_GetNaturezaOperacao", new[] { "sp0016_GetNaturezaOperacao" })
        {
        }
    }
}
