/*
 * Lookup domain for DiapPeriodicidadeEnum. Before each load it seeds three periodicity values:
 * MENSAL, TRIMESTRAL and ANUAL.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIAP.Settings
{
    public class DiapPeriodicidade : TableAdapterDomain<DiapPeriodicidadeEnum>
    {
        public DiapPeriodicidade() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DiapPeriodicidade_OnBeforeLoadValues;
        }

        private void DiapPeriodicidade_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt and reassigned on every event, so repeated loads always start
            // from these three entries.
            InicialValues = new List<TableAdapter>
            {
                new DiapPeriodicidade{ ID = DiapPeriodicidadeEnum.Mensal, Description = "MENSAL"},
                new DiapPeriodicidade{ ID = DiapPeriodicidadeEnum.Trimestral, Description = "TRIMESTRAL"},
                new DiapPeriodicidade{ ID = DiapPeriodicidadeEnum.Anual, Description = "ANUAL"}
            };
        }

        public struct Definition
        {
            /// <summary>
            /// nameof gives "DiapPeriodicidadeEnum" as the table name.
            /// </summary>
            public static readonly string TableName = nameof(DiapPeriodicidadeEnum);
        }
    }
}
