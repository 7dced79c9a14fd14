/*
 * Lookup domain for the cumulative regime, keyed by RegimeCumulativoEnum and stored under the
 * RegimeCumulativo table name. The four text constants serve as the descriptions of the fixed
 * entries that the base domain loads.
 */
#region Usings
using Obberel.DI;

using System.Collections.Generic;
#endregion

namespace GaldeZa.DI.PisCofins.Settings
{
    public class RegimeCumulativo : TableAdapterDomain<RegimeCumulativoEnum>
    {
        /// <summary>
        /// Subscribing in the constructor lets each instance supply its own fixed list whenever the
        /// base raises OnBeforeLoadValues.
        /// </summary>
        public RegimeCumulativo() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += RegimeCumulativoPisCofinsEnum_OnBeforeLoadValues;
        }

        #region Obberel.DI
        public struct Definition
        {
            public static readonly string TableName = "RegimeCumulativo";
        }
        #endregion

        #region Campos de textos
        public const string None = "Não Definido";

        public const string CaixaConsolidada = "Regime de Caixa – Escrituração consolidada";

        public const string CompetenciaConsolidada = "Regime de Competência - Escrituração consolidada";

        public const string CompetenciaDetalhada = "Regime de Competência - Escrituração detalhada";
        #endregion



        #region Obberel.DI
        /// <summary>
        /// Builds a new four-entry list on each call, pairing each enum member, None included, with
        /// the constant of the same name. Adding an enum member needs a matching entry here to
        /// appear in the domain.
        /// </summary>
        private void RegimeCumulativoPisCofinsEnum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new RegimeCumulativo() { ID = RegimeCumulativoEnum.None, Description = None},
                new RegimeCumulativo() { ID = RegimeCumulativoEnum.CaixaConsolidada, Description = CaixaConsolidada},
                new RegimeCumulativo() { ID = RegimeCumulativoEnum.CompetenciaConsolidada, Description =CompetenciaConsolidada},
                new RegimeCumulativo() { ID = RegimeCumulativoEnum.CompetenciaDetalhada, Description = CompetenciaDetalhada}

            };
        }
        #endregion

    }
}
