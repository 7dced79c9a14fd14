/*
 * Assembles block P. P001 opens it and receives P010, with P100 as its per-establishment child,
 * and then P200 as children, in that output order. P990 closes it and is given P001.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class BlocoP : Bloco
    {
        public BlocoP(IContribStore storeContrib)
        {
            var registroP001 = new RegistroP001(storeContrib);
            var registroP010 = new RegistroP010(storeContrib, new List<IRegistroEstabelecimento>() { new RegistroP100(storeContrib) });
            var registroP200 = new RegistroP200(storeContrib);

            registroP001.Registros.Add(registroP010);
            registroP001.Registros.Add(registroP200);

            var registroP990 = new RegistroP990(registroP001);
            Registros = new List<IRegistro>() { registroP001, registroP990 };
        }
    }
}
