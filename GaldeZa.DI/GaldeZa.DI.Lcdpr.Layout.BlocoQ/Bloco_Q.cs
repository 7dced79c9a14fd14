/*
 * Builds the LCDPR Q block by putting a Q100 writer and then a Q200 writer in its Registros list,
 * both sharing the same store.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Lcdpr.Layout.BlocoQ
{
    using Layout;

    public class BlocoQ : Bloco
    {
        #region Construtor

        public BlocoQ(ILcdprStore lcdprStore)

        {
            Registros = new List<IRegistro>
            {
                new RegistroQ100(lcdprStore),
                new RegistroQ200(lcdprStore),
            };
        }

        #endregion
    }
}
