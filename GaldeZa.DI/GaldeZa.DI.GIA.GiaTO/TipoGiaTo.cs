/*
 * Supplies the lookup table of GIA-TO types. It pairs each TipoGiaToEnum value with a description,
 * and the list is assigned just before the table's values are loaded.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class TipoGiaTo : TableAdapterDomain<TipoGiaToEnum>
    {
        public TipoGiaTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Each entry is itself a TipoGiaTo, so building it runs the constructor and subscribes
            // another handler on that entry.
            InicialValues = new List<TableAdapter> {
                new TipoGiaTo{ID = TipoGiaToEnum.Normal, Description = "Normal"},
                new TipoGiaTo{ID = TipoGiaToEnum.Simples, Description = "Simples Nacional"}
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoGiaToEnum";
        }
    }
}
