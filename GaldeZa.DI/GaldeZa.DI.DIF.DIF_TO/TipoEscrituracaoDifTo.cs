/*
 * Lookup domain for TipoEscrituracaoDifToEnum; its constructor hooks OnBeforeLoadValues, and the
 * handler seeds the Fiscal and Contabil entries.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class TipoEscrituracaoDifTo : TableAdapterDomain<TipoEscrituracaoDifToEnum>
    {
        public TipoEscrituracaoDifTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // A fresh list is assigned each time the event is raised, replacing any earlier
            // InicialValues.
            InicialValues = new List<TableAdapter>
            {
                new TipoEscrituracaoDifTo {ID = TipoEscrituracaoDifToEnum.Fiscal, Description = "Fiscal"},
                new TipoEscrituracaoDifTo {ID = TipoEscrituracaoDifToEnum.Contabil, Description = "Contábil"}
            };
        }

        public struct Definition
        {
            /// <summary>
            /// The same string as the enum type name, given to the base constructor.
            /// </summary>
            public static readonly string TableName = "TipoEscrituracaoDifToEnum";
        }
    }
}
