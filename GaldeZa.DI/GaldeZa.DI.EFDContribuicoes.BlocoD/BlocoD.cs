/*
 * Assembles the D block from an opening record D001, which builds its own child records, and a
 * closing record D990 that is handed the opening record.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class BlocoD : Bloco
    {
        /// <summary>
        /// Model codes that decide which movements count as D block activity.
        /// </summary>
        public static readonly string[] modelosBlocoD = { "2E", "07", "08", "8B", "09", "10", "11", "13", "14", "15", "16", "18", "21", "22", "26", "27", "57", "67", "62" };

        public BlocoD(IContribStore storeContrib)
        {
            var regD001 = new RegistroD001(storeContrib);
            var regD990 = new RegistroD990(regD001);

            Registros = new List<IRegistro>
            {
                regD001,
                regD990
            };
        }
    }
}
