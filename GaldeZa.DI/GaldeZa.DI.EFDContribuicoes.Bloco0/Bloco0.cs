/*
 * Builds block 0 with one Registro0000 record, constructed from the given store.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Bloco0 : Bloco
    {
        public Bloco0(IContribStore storeContrib)
        {
            Registros = new List<IRegistro> { new Registro0000(storeContrib) };
        }
    }
}
