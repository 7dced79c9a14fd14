/*
 * Builds the K block as a two-record list: the opening K001 over the fiscal store, then the
 * closing K990, which is given that K001.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class BlocoK : Sped.Bloco
    {
        public BlocoK(FiscalStore fiscalStore)
        {
            RegistroK001 registroK001 = new RegistroK001(fiscalStore);
            RegistroK990 registroK990 = new RegistroK990(registroK001);

            Registros = new System.Collections.Generic.List<Sped.IRegistro>() { registroK001, registroK990 };
        }
    }
}
