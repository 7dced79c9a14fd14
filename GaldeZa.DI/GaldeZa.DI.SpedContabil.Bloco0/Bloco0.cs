/*
 * Builds block 0 as a list holding a single register, 0000, which is built on the given accounting
 * store.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedContabil.Bloco9;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Bloco0 : Bloco
    {
        public Bloco0(IContabilStore contabilStore)
        {
            Registros = new List<IRegistro>() { new Registro0000(contabilStore) };
        }
    }
}
