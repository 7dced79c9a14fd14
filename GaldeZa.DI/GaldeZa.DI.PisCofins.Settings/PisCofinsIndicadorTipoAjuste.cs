/*
 * Supplies the two-entry lookup list for IndicadorTipoAjusteEnum, pairing the reduction and
 * increase members with texts when the domain loads its values.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System.Collections.Generic;

    public class IndicadorTipoAjuste : TableAdapterDomain<IndicadorTipoAjusteEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorTipoAjusteEnum";
        }

        public const string AjusteReducao = "Ajuste de redução";
        public const string AjusteAcrescimo = "Ajuste de acréscimo";

        public IndicadorTipoAjuste() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorTipoAjuste_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilds InicialValues on each load, with reduction first and increase second.
        /// </summary>
        private void IndicadorTipoAjuste_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new IndicadorTipoAjuste(){ID = IndicadorTipoAjusteEnum.AjusteReducao, Description = AjusteReducao},
                new IndicadorTipoAjuste(){ID = IndicadorTipoAjusteEnum.AjusteAcrescimo, Description = AjusteAcrescimo},
            };
        }
    }
}
