/*
 * Builds block H from an H001 opening record that reads the fiscal store and an H990 closing
 * record built around that opening record, and lists them in that output order.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class BlocoH : Bloco
    {
        public BlocoH(IFiscalStore fiscalStore)
        {
            var registroH001 = new RegistroH001(fiscalStore);
            var registroH990 = new RegistroH990(registroH001);
            Registros = new List<IRegistro>{
                registroH001,
                registroH990
            };
        }
    }
}
