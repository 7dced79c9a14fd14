/*
 * Assembles block F as an ordered pair: the F001 opening record built from the store, then F990
 * closing over it.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class BlocoF : Bloco
    {
        public BlocoF(IContribStore storeContrib)
        {
            var registroF001 = new RegistroF001(storeContrib);
            var registroF990 = new RegistroF990(registroF001);
            Registros = new List<IRegistro> { registroF001, registroF990 };
        }
    }
}
