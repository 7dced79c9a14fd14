/*
 * Lookup table for PeriodicidadeDacEnum, registered under Definition.TableName. The constructor
 * attaches a handler to OnBeforeLoadValues. When that event is raised, the handler sets
 * InicialValues to three instances of this class: Mensal, Quadrimenstral and Anual. Each has its
 * enum ID and a matching Description.
 */
using GaldeZa.DI.DAC.Enuns;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class PeriodicidadeDac : TableAdapterDomain<PeriodicidadeDacEnum>
    {
        public PeriodicidadeDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        private void className_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new PeriodicidadeDac { ID = PeriodicidadeDacEnum.Mensal, Description = "Mensal" },
                new PeriodicidadeDac { ID = PeriodicidadeDacEnum.Quadrimenstral, Description = "Quadrimenstral" },
                new PeriodicidadeDac { ID = PeriodicidadeDacEnum.Anual, Description = "Anual" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "PeriodicidadeDac";
        }
    }
}
