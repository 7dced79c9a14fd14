/*
 * Binds the base class to AjusteMovAp with the single entry sp0000_AjusteMovAp and declares no
 * fields or behaviour.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using GaldeZa.DI;
using GaldeZa.DI.Downloads;
using GaldeZa.DI.Downloads.Utils;

namespace GaldeZa.DI.Script
{
    public class sp0009_AjusteMovAp : GaldeZaStoredProcedure
    {
        public sp0009_AjusteMovAp() : base("AjusteMovAp", new[] { "sp0000_AjusteMovAp" })
        {

        }
    }
    
}
