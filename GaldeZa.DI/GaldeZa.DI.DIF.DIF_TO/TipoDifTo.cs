/*
 * Lookup domain for TipoDifToEnum whose OnBeforeLoadValues handler, hooked in the constructor,
 * seeds Normal and Simples with their descriptions.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class TipoDifTo : TableAdapterDomain<TipoDifToEnum>
    {
        public TipoDifTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Simplificado shares the value of Simples, so no separate entry is seeded for it.
            InicialValues = new List<TableAdapter>
            {
                new TipoDifTo {ID = TipoDifToEnum.Normal, Description = "Normal"},
                new TipoDifTo {ID = TipoDifToEnum.Simples, Description = "Simples Nacional"},
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoDifToEnum";
        }
    }
}
