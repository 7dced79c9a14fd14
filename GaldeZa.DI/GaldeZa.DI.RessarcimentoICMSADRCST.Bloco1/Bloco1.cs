/*
 * Assembles block 1 of the ADRC-ST refund file: a Registro1000 item record with Registro1100
 * nested as its child, followed by the Registro1999 record, which also receives the file object.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Bloco1 : Bloco
    {
        public Bloco1(
            IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,
            IArquivo _arquivo,
            RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            var registroCadastroItem = new Registro1000(ressarcimentoADRCSTfiscalStore, ressarcimentoIcmsADRCST);
            // Registro1100 is attached as a child, so Registro1000 can write it after each item
            // line through AppendFilhos.
            registroCadastroItem.AddRecord(new Registro1100(ressarcimentoADRCSTfiscalStore));

            var registro1999 = new Registro1999(ressarcimentoADRCSTfiscalStore, _arquivo);

            Registros = new List<IRegistro>
            {
                registroCadastroItem,
                registro1999,
            };
        }
    }
}
