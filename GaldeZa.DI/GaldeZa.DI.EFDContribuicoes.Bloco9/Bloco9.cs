/*
 * Assembles the block's three registers in output order: a 9001 wrapping the per-register count
 * list, a 9990 built on that 9001, and a 9999 total line, all reading the same file.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco9
{
    public class Bloco9 : Bloco
    {
        public Bloco9(IArquivo arquivo)
        {
            var registroAbertura = GetRegistroAbertura(arquivo);
            var registroEncerramento = new Registro9990(registroAbertura);
            var registroArquivo = new Registro9999(arquivo);
            Registros = new List<IRegistro> { registroAbertura, registroEncerramento, registroArquivo };
        }

        private static IRegistro GetRegistroAbertura(IArquivo arquivo)
        {
            return new Registro9001(new Registro9900(arquivo));
        }
    }
}
