/*
 * Assembles block 9: Registro9000 with the refund totals, then Registro9999 with the line count,
 * which needs the file object to walk every block.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco9
{
    public class Bloco9 : Bloco
    {
        public Bloco9(
            IRessarcimentoADRCSTStore ressarcimentoADRCSTStore,
            IArquivo arquivo)
        {
            Registros = new List<IRegistro>
            {
                new Registro9000(ressarcimentoADRCSTStore),
                new Registro9999(ressarcimentoADRCSTStore, arquivo),
            };
        }
    }
}
