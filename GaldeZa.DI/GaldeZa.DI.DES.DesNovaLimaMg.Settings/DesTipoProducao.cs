/*
 * Domain table of production types whose rows are supplied when the base raises
 * OnBeforeLoadValues, through the handler subscribed in the constructor.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    public class DesTipoProducao : TableAdapterDomain<DesTipoProducaoEnum>
    {
        public DesTipoProducao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesDesTipoEscrituracao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues each time the event fires, so the list holds exactly these two
        /// rows: Producao described "Produção" and Homologacao described "Homologação".
        /// </summary>
        private void DesDesTipoEscrituracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new DesTipoProducao    {ID = DesTipoProducaoEnum.Producao  ,Description = "Produção"},
                new DesTipoProducao    {ID = DesTipoProducaoEnum.Homologacao,Description = "Homologação"},
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "DesTipoProducaoEnum";
        }
    }
}
