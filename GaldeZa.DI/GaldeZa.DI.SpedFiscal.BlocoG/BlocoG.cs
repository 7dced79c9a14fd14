/*
 * Assembles the G block from two records in a fixed order: the G001 opening record, which reads
 * the fiscal store, then G990, which receives that G001 instance.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class BlocoG : GaldeZa.DI.Sped.Bloco
    {
        public BlocoG(IFiscalStore fiscalStore)
        {
            var RegistroG001 = new RegistroG001(fiscalStore);
            var RegistroG990 = new RegistroG990(RegistroG001);

            Registros = new System.Collections.Generic.List<GaldeZa.DI.Sped.IRegistro>()
            {
                RegistroG001,
                RegistroG990
            
            };
        }
    }
}
