/*
 * Builds block D as an opening register D001, created from the fiscal store, and a closing
 * register D990 that is handed D001, listed in that order.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class BlocoD : Bloco
    {
        public BlocoD(IFiscalStore fiscalStore)
        {
            RegistroD001 registroD001 = new RegistroD001(fiscalStore);

            RegistroD990 registroD990 = new RegistroD990(registroD001);

            Registros = new List<IRegistro>
            {
                registroD001,
                registroD990
            };
        }

        /// <summary>
        /// Model codes that decide whether any movimento belongs in block D.
        /// </summary>
        public static readonly string[] ModelosBlocoD = new[]
        {
            "2E", "07", "08", "8B", "09", "10", "11", "13", "14", "15", "16", "18", "21", "22", "26", "27", "57", "67", "62"
        };
    }
}
