/*
 * Builds block 0 with a single header record, Registro0000, which receives the same store and
 * ressarcimento settings that the block itself is given.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco0
{
    public class Bloco0 : Bloco
    {
        public Bloco0(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            Registros = new List<IRegistro>
            {
                new Registro0000(ressarcimentoADRCSTfiscalStore, ressarcimentoIcmsADRCST)
            };
        }
    }
}
