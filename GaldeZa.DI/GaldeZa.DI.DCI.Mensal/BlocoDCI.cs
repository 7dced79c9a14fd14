/*
 * Groups the monthly DCI registers into a single block in a fixed output order: 00, 01, 02, 03,
 * 11, 21, 31, then 41. Every register shares the same DCIStore instance.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal
{
    public class BlocoDCI : Bloco
    {
        public BlocoDCI(DCIStore dciStore)
        {
            Registros = new List<IRegistro>
            {
                new Registros.Registro00(dciStore),
                new Registros.Registro01(dciStore),
                new Registros.Registro02(dciStore),
                new Registros.Registro03(dciStore),
                new Registros.Registro11(dciStore),
                new Registros.Registro21(dciStore),
                new Registros.Registro31(dciStore),
                new Registros.Registro41(dciStore)
            };
        }
    }
}
