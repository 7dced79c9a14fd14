/*
 * Defines the Periodicidade domain table over PeriodicidadeEnum: the constructor hooks
 * OnBeforeLoadValues, and the handler supplies four fixed rows, each pairing an enum ID with its
 * Portuguese description, as InicialValues.
 */
using System.Collections.Generic;
using Obberel.DI;
using Obberel.Framework;

namespace GaldeZa.DI.Impostos
{
    public class Periodicidade : TableAdapterDomain<PeriodicidadeEnum>
    {
        // Nested Types
        public struct Definition
        {
            // Fields
            public static readonly string TableName = "Periodicidade";
        }

        // Constructors
        public Periodicidade()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += Periodicidade_OnBeforeLoadValues;
        }

        // EventHandlers
        private void Periodicidade_OnBeforeLoadValues(object Sender, Obberel.DI.TableAdapterEventArgs e)
        {
            // A new list is built each time the event is raised, and each entry is itself a
            // Periodicidade whose constructor also subscribes this handler.
            InicialValues = new List<TableAdapter>
            {
               new Periodicidade { ID = PeriodicidadeEnum.Daily, Description = "Diário" },
               new Periodicidade { ID = PeriodicidadeEnum.ThirdMonth, Description = "Decendial" },
               new Periodicidade { ID = PeriodicidadeEnum.Monthly, Description = "Mensal" },
               new Periodicidade { ID = PeriodicidadeEnum.Annual, Description = "Anual" }
            };
        }
    }
}
