/*
 * Assembles block M from two records: M001, built from the contribution store, and M990, which
 * receives the M001 instance. They are kept in that order.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.PisCofins.SituacaoTributaria;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class BlocoM : Bloco
    {
        public BlocoM(IContribStore storeContrib)
        {
            var registroM001 = new RegistroM001(storeContrib);
            var registroM990 = new RegistroM990(registroM001);

            Registros = new List<IRegistro>
            {
                registroM001,
                registroM990
            };
        }
    }
}
