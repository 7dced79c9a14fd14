/*
 * Builds block 0 as a single Registro0000 that reads its data from the given fiscal store.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Bloco0 : Bloco
    {
        public Bloco0(IFiscalStore fiscalStore)
        {
            Registros = new List<IRegistro>
            {
                new Registro0000(fiscalStore)
            };
        }
    }
}
