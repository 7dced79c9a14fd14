/*
 * Assembles block 9 from three records: 9001 wrapping a 9900 record, a 9990 record that receives
 * that 9001 record, and a 9999 record. The 9900 and 9999 records both read the whole file passed
 * in.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Bloco9
{
    public class Bloco9 : Bloco
    {
        public Bloco9(IArquivo arquivo)
        {
            var registro = GetRegistroAbertura(arquivo);
            var registroEncerramento = new Registro9990(registro);
            var registroFinal = new Registro9999(arquivo);

            // Registros holds them in the order 9001, 9990, 9999.
            Registros = new List<IRegistro>
            {
                registro,
                registroEncerramento,
                registroFinal,
            };
        }

        private static IRegistro GetRegistroAbertura(IArquivo arquivo)
        {
            var registroIdentificao = new Registro9900(arquivo);
            var registroRequisitoApuracaoIcmsIpi = new Registro9001(registroIdentificao);
            return registroRequisitoApuracaoIcmsIpi;
        }
    }
}
