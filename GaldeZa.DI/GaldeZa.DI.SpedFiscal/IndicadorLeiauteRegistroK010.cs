/*
 * Defines a lookup table, named by Definition.TableName, whose rows pair an
 * IndicadorLeiauteRegistroK010Enum value with a Portuguese description. The constructor subscribes
 * a handler to OnBeforeLoadValues, and that handler supplies the three rows: simplified, complete,
 * and stock-balances-only layout.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal
{
    public class IndicadorLeiauteRegistroK010 : TableAdapterDomain<IndicadorLeiauteRegistroK010Enum>
    {
        #region Define TableName
        public struct Definition
        {
            public static readonly string TableName = "IndicadorRegistroK010";
        }
        #endregion

        #region Constructor
        public IndicadorLeiauteRegistroK010()
             : base(Definition.TableName)
        {
            OnBeforeLoadValues += className_OnBeforeLoadValues;
        }

        private void className_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is built each time the event is raised, so repeated loads replace the
            // rows rather than add to them.
            InicialValues = new List<TableAdapter>
            {
              new IndicadorLeiauteRegistroK010() { ID = IndicadorLeiauteRegistroK010Enum.leiautesimplificado, Description = "Leiaute simplificado" },
              new IndicadorLeiauteRegistroK010() { ID = IndicadorLeiauteRegistroK010Enum.leiautecompleto, Description = "Leiaute completo" },
              new IndicadorLeiauteRegistroK010() { ID = IndicadorLeiauteRegistroK010Enum.leiauteregistrosaldoestoque, Description = "Leiaute restrito aos saldos de estoque" },

            };
        }
        #endregion
    }
}
