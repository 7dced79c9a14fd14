/*
 * Builds block 9 as three registers in list order. The 9001 opening wraps a 9900 that lists
 * per-register counts, the 9990 closing is bound to that opening, and the 9999 line gives the
 * total. The 9900 and the 9999 both keep the whole file so they can read it later.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco9
{
    public class Bloco9 : Sped.Bloco
    {
        public Bloco9(IArquivo arquivo)
        {
            var registroAbertura = GetRegistroAbertura(arquivo);
            var registros = new Registro9990(registroAbertura);
            var registro9999 = new Registro9999(arquivo);

            Registros = new List<IRegistro> {
                registroAbertura,
                registros,
                registro9999};
        }
        private static IRegistro GetRegistroAbertura(IArquivo arquivo)
        {
            return new Registro9001(new Registro9900(arquivo));
        }
    }
}
