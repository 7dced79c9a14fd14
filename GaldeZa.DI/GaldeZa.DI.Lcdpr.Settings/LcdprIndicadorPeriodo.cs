/*
 * Supplies the fixed value set for the LcdprIndicadorPeriodo table, keyed by
 * LcdprIndicadorPeriodoEnum. The constructor names the table and subscribes to OnBeforeLoadValues.
 * When that event fires, the handler builds InicialValues with three entries, one per listed enum
 * member, each paired with its Portuguese description.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos.Eventos;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprIndicadorPeriodo : TableAdapterDomain<LcdprIndicadorPeriodoEnum>
    {
        public LcdprIndicadorPeriodo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += LcdprIndicadorPeriodo_OnBeforeLoadValues;
        }

        /// <summary>
        /// A new list is built on every raise, so editing an entry here changes what the next load
        /// receives.
        /// </summary>
        private void LcdprIndicadorPeriodo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new LcdprIndicadorPeriodo {ID = LcdprIndicadorPeriodoEnum.Regular, Description = "Regular (Início no primeiro dia do ano)."},                  
                new LcdprIndicadorPeriodo {ID = LcdprIndicadorPeriodoEnum.Abertura, Description = "Abertura (Início de atividades no ano-calendário)."},
                new LcdprIndicadorPeriodo {ID = LcdprIndicadorPeriodoEnum.Inicio, Description = "Início de obrigatoriedade da escrituração no curso do ano calendário"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "LcdprIndicadorPeriodo";
        }
    }
}
