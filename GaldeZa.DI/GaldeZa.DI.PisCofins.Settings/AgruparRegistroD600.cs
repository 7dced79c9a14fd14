/*
 * Lookup table of the grouping choices for D600, stored under a table named after the class.
 * Before its values load, the handler replaces InicialValues with two entries. One groups by
 * municipality, series, subseries and revenue type. The other groups by the revenue-type
 * indicator. Each entry is an instance of this same class carrying an enum ID and a display
 * description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class AgruparRegistroD600 : TableAdapterDomain<AgruparRegistroD600Enum>
    {
        #region Public Definitions

        public struct Definition
        {
            /// <summary>
            /// The table name is the class name, i.e. "AgruparRegistroD600".
            /// </summary>
            public static readonly string TableName = nameof(AgruparRegistroD600);
        }

        #endregion Public Definitions

        #region Public Constructors

        public AgruparRegistroD600() : base(Definition.TableName)
        {
            // The handler runs on each load of values and rebuilds the list from scratch, so
            // entries never accumulate.
            OnBeforeLoadValues += AgruparRegistroD600_OnBeforeLoadValues;
        }
        #endregion Public Constructors

        #region Private Methods

        private void AgruparRegistroD600_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry pairs an enum member with its description.
            InicialValues = new List<TableAdapter>  {
            {
                new AgruparRegistroD600{
                ID = AgruparRegistroD600Enum.MunicipioSerieSubserie,
                Description = "Município, Série, Subsérie e Tipo de Receita"
            }},
            {
                new AgruparRegistroD600
                {
                    ID = AgruparRegistroD600Enum.IndicadorTipoDeReceita,
                    Description = "Indicador do tipo de receita"
                }},
            };
        }
        #endregion Private Methods
    }
}
