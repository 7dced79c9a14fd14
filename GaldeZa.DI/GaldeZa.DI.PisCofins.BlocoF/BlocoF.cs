/*
 * Assembles the F block from an opening record F001, built from the contribution store, and a
 * closing record F990 that is given the F001 instance, kept in that order.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class BlocoF : Sped.Bloco
    {
        public BlocoF(IContribStore storeContrib)
        {
            var registroF001 = new RegistroF001(storeContrib);
            var registroF990 = new RegistroF990(registroF001);

            Registros = new List<Sped.IRegistro>
                            {
                                registroF001,
                                registroF990
                            };
        }
    }
}
