/*
 * Builds the lookup domain for RegimeApuracaoDimeEnum. The constructor passes its nested table
 * name to the base and attaches a handler to OnBeforeLoadValues. Each time the event is raised,
 * the handler overwrites InicialValues with four ID and description pairs.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIME.Settings.Enuns
{
    public class RegimeApuracaoDime : TableAdapterDomain<RegimeApuracaoDimeEnum>
    {
        public RegimeApuracaoDime()
            : base(Definition.TableName)
        {
            // This hook is the only place this class provides its values.
            OnBeforeLoadValues += RegimeApuracaoDime_OnBeforeLoadValues;
        }

        private void RegimeApuracaoDime_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // There are four entries, in this order. The list is rebuilt on every raise, never
            // merged with a previous one.
            InicialValues = new List<TableAdapter>
            {
                new RegimeApuracaoDime
                {
                    ID = RegimeApuracaoDimeEnum.Normal,
                    Description = "Normal"
                },
                new RegimeApuracaoDime
                {
                    ID = RegimeApuracaoDimeEnum.Estimativa,
                    Description = "Estimativa"
                },
                new RegimeApuracaoDime
                {
                    ID = RegimeApuracaoDimeEnum.BaresRestaurantesSimilares,
                    Description = "Bares, Restaurantes e Similares"
                },
                new RegimeApuracaoDime
                {
                    ID = RegimeApuracaoDimeEnum.ProdutorPrimario,
                    Description = "Produtor Primário (se o declarante tiver inscrição de produtor primário)."
                },
            };
        }

        /// <summary>
        /// This nested struct takes precedence over the namespace-level Definition inside this
        /// class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RegimeApuracaoDimeEnum";
        }
    }
}
