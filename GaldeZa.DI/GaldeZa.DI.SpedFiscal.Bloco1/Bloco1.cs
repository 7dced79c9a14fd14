/*
 * Assembles Bloco 1 from a 1001 opening record over the fiscal store and a 1990 record built on
 * that same 1001 instance, kept in that order.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Bloco1 : Bloco
    {
        public Bloco1(IFiscalStore fiscalStore)
        {
            var registro1001 = new Registro1001(fiscalStore);

            var registro1990 = new Registro1990(registro1001);

            Registros = new List<IRegistro>
            {
                registro1001,
                registro1990,
            };
        }
    }
}
