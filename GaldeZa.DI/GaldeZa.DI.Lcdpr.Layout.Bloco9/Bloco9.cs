/*
 * Builds the closing block, whose only record is Registro9999, sharing the store with the other
 * blocks.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco9
{
    public class Bloco9 : GaldeZa.DI.Sped.Bloco
    {
        public Bloco9(ILcdprStore lcdprStore)

            => Registros = new List<IRegistro>
            {
                new Registro9999(lcdprStore)

            };
    }
}
