/*
 * Supplies the fixed list of revenue-composition indicator options. The constructor passes the
 * table name to the generic domain base and subscribes a handler. When the base raises
 * OnBeforeLoadValues, that handler replaces InicialValues with four id/description pairs taken
 * from IndicadorComposicaoReceitaEnum.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class IndicadorComposicaoReceita : TableAdapterDomain<IndicadorComposicaoReceitaEnum>
    {
        #region Construtores

        public IndicadorComposicaoReceita() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorComposicaoReceita_OnBeforeLoadValues;
        }
        #endregion

        #region Eventos

        private void IndicadorComposicaoReceita_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry is itself a new IndicadorComposicaoReceita, so building this list runs
            // the constructor four more times and each entry subscribes its own handler. Each
            // raise assigns a fresh list rather than adding to the previous one.
            InicialValues = new List<TableAdapter>
            {
                new IndicadorComposicaoReceita {ID = IndicadorComposicaoReceitaEnum.Clientes, Description = "Clientes"},
                new IndicadorComposicaoReceita {ID = IndicadorComposicaoReceitaEnum.DocumentoFiscal, Description = "Documento Fiscal"},
                new IndicadorComposicaoReceita {ID = IndicadorComposicaoReceitaEnum.ItemVendido, Description = "Item Vendido"},
                new IndicadorComposicaoReceita {ID = IndicadorComposicaoReceitaEnum.Outros, Description = "Outros"},
            };
        }

        #endregion Eventos

        #region Estruturas

        public struct Definition
        {
            public static readonly string TableName = "IndicadorComposicaoReceitaEnum";
        }
        #endregion
    }
}
