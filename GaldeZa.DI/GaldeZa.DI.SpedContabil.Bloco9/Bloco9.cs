/*
 * Assembles block 9 in output order. First comes an opening 9001 that wraps a 9900, which counts
 * the registers of the whole file. Next is the closing 9990, tied to that opening. Last is the
 * 9999 register, which carries the file's line total.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedContabil;
using GaldeZa.DI.SpedContabil.BlocoI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.Bloco9
{
    public class Bloco9 : Bloco
    {
        public Bloco9(IArquivo arquivo)
        {
            IRegistro registroAbertura = GetRegistroAbertura(arquivo);
            Registro9990 registro9990 = new Registro9990(registroAbertura);
            Registro9999 registro9999 = new Registro9999(arquivo);
            Registros = new List<IRegistro>() { registroAbertura, registro9990, registro9999 };
        }

        private static IRegistro GetRegistroAbertura(IArquivo arquivo)
        {
            return new Registro9001(new Registro9900(arquivo));
        }
    }
}
