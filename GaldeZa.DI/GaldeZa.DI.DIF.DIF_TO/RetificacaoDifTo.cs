/*
 * Lookup domain for RetificacaoDifToEnum whose constructor subscribes a handler that, before
 * values load, seeds the two entries Nao and Sim.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class RetificacaoDifTo : TableAdapterDomain<RetificacaoDifToEnum>
    {
        public RetificacaoDifTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new RetificacaoDifTo {ID = RetificacaoDifToEnum.Nao, Description = "Não"},
                new RetificacaoDifTo {ID = RetificacaoDifToEnum.Sim, Description = "Sim"},
            };
        }

        public struct Definition
        {
            /// <summary>
            /// The table name matches the enum type's name and is passed to the base constructor.
            /// </summary>
            public static readonly string TableName = "RetificacaoDifToEnum";
        }
    }
}
