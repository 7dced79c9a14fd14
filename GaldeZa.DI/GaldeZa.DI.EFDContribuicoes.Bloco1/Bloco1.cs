/*
 * Builds the block from a Registro1001 fed by the contribution store and a Registro1990 wrapping
 * it, listed in that order.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Bloco1 : Bloco
    {
        public Bloco1(IContribStore storeContrib)
        {
            var r1001 = new Registro1001(storeContrib);
            var r1990 = new Registro1990(r1001);
            Registros = new System.Collections.Generic.List<IRegistro> { r1001, r1990 };
        }
    }
}
