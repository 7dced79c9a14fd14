/*
 * Builds block C as two records: C001, which reads the contributor store, and C990, which takes
 * the C001 instance and so is created after it. Both go into Registros in that order.
 */
namespace GaldeZa.DI.PisCofins.BlocoC
{
    using Sped;
    using System.Collections.Generic;
    
    public class BlocoC : Bloco
    {
        public BlocoC(IContribStore storeContrib)
        {
            var registroC001 = new RegistroC001(storeContrib);
            var registroC990 = new RegistroC990(registroC001);

            Registros = new List<IRegistro>
                        {
                            registroC001, registroC990
                        };
        }
        internal static readonly string[] ModelosBlocoC = { "01", "1B", "02", "2D", "04", "06", "66", "28", "29", "55", "59", "65", "2E" };
    }
}
