/*
 * Builds block C from an opening record C001 over the store and a closing record C990 tied to that
 * opener, and holds the model codes C001 filters movements by.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class BlocoC : Bloco
    {
        public BlocoC(IContribStore storeContrib)
        {
            var registroAbertura = new RegistroC001(storeContrib);
            // C990 is given the opener, and the list places the opener first and the closer last.
            var registroEncerramento = new RegistroC990(registroAbertura);
            Registros = new List<IRegistro>() { registroAbertura, registroEncerramento };
        }

        internal static readonly string[] ModelosBlocoC = new[] { "01", "1B", "02", "2D",
                                                                  "04", "06", "66", "28", "29", "55", "59", "65", "2E" };
    }
}
