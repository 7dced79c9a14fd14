/*
 * Binds the RemoverCaracteresEspeciais procedure name to a TaxOneStoredProcedure and adds nothing
 * else.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0000_RemoverCaracteresEspeciais : TaxOneStoredProcedure
    {
        public sp0000_RemoverCaracteresEspeciais() : base("RemoverCaracteresEspeciais", "sp0000_RemoverCaracteresEspeciais")
        {
        }
    }
}
