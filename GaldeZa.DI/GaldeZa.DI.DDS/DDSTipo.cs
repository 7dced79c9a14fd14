/*
 * Lookup domain for the DDS type, keyed by DdsTipoEnum over the DDSTipo table, with its rows
 * filled in by a handler registered in the constructor.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DDS
{
    public class DDSTipo : TableAdapterDomain<DdsTipoEnum>
    {
        public DDSTipo() : base( Definition.TableName )
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        /// <summary>
        /// Before values load, sets InicialValues to two rows: Normal and Retificadora.
        /// </summary>
        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new DDSTipo { ID = DdsTipoEnum.Normal, Description = "Normal"},
                new DDSTipo { ID = DdsTipoEnum.Retificadora, Description = "Retificadora"}
            };

        }

        public struct Definition
        {
            public static readonly string TableName = "DDSTipo";
        }
    }
}
