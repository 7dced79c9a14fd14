/*
 * Lookup domain for TipoEstabelecimentoDifToEnum: the constructor subscribes to
 * OnBeforeLoadValues, and the handler seeds Unico, Matriz and Filial with their descriptions.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class TipoEstabelecimentoDifTo : TableAdapterDomain<TipoEstabelecimentoDifToEnum>
    {
        public TipoEstabelecimentoDifTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Each seed is a new TipoEstabelecimentoDifTo built by the parameterless constructor,
            // which subscribes the handler again on that instance.
            InicialValues = new List<TableAdapter>
            {
                new TipoEstabelecimentoDifTo {ID = TipoEstabelecimentoDifToEnum.Unico, Description = "Único"},
                new TipoEstabelecimentoDifTo {ID = TipoEstabelecimentoDifToEnum.Matriz, Description = "Matriz"},
                new TipoEstabelecimentoDifTo {ID = TipoEstabelecimentoDifToEnum.Filial, Description = "Filial"}
            };
        }

        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor as the table name.
            /// </summary>
            public static readonly string TableName = "TipoEstabelecimentoDifToEnum";
        }
    }
}
