/*
 * Builds the block-0 record list in a fixed order: 0000, 0010, 0030, then 0040 with 0045 nested as
 * its child, then 0050, all sharing the same store instance.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Bloco0 : GaldeZa.DI.Sped.Bloco
    {
        public Bloco0(ILcdprStore lcdprStore)
            => Registros = new List<IRegistro>
            {
                new Registro0000(lcdprStore),
                new Registro0010(lcdprStore),
                new Registro0030(lcdprStore),

                new Registro0040(lcdprStore)
                {
                    Registros = new List<IRegistro>
                    {
                        new Registro0045(lcdprStore),
                    }
                },

                 new Registro0050(lcdprStore),
            };
    }
}
