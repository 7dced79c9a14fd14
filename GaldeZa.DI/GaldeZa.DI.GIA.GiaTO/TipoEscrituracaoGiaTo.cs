/*
 * Defines the lookup table of GIA bookkeeping types, keyed by TipoEscrituracaoGiaToEnum and stored
 * under the table name in Definition. Its before-load handler fills InicialValues with two rows,
 * Fiscal and Contábil, for the base adapter to load.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class TipoEscrituracaoGiaTo : TableAdapterDomain<TipoEscrituracaoGiaToEnum>
    {
        public TipoEscrituracaoGiaTo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoEscrituracaoGiaTo {ID = TipoEscrituracaoGiaToEnum.Fiscal, Description = "Fiscal"},
                new TipoEscrituracaoGiaTo {ID = TipoEscrituracaoGiaToEnum.Contabil, Description = "Contábil"},
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoEscrituracaoGiaToEnum";
        }
    }
}
