/*
 * Domain table keyed by MatrizFilialEnum whose seed rows, Matriz and Filial, are set by a handler
 * attached in the constructor.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DAI
{
    public class MatrizFilial : TableAdapterDomain<MatrizFilialEnum>
    {
        public MatrizFilial()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += MatrizFilial_OnBeforeLoadValues;
        }

        private void MatrizFilial_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each event replaces InicialValues with a fresh two-entry list.
            InicialValues = new List<TableAdapter>()
            {
                new MatrizFilial() { ID = MatrizFilialEnum.Matriz, Description = "Matriz" },
                new MatrizFilial() { ID = MatrizFilialEnum.Filial, Description = "Filial" }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "MatrizFilial";
        }
    }
}
