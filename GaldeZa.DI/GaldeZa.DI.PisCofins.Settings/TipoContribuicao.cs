/*
 * Lookup domain for the contribution type, keyed by TipoContribuicaoEnum and stored as
 * TipoContribuicaoPisCofins. It offers two entries, the basic rate and the specific rates.
 */
using Obberel.DI;

using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TipoContribuicao : TableAdapterDomain<TipoContribuicaoEnum>
    {
        public TipoContribuicao() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoContribuicaoPisCofins_OnBeforeLoadValues;
        }

        #region Obberel.DI
        public struct Definition
        {
            public static readonly string TableName = "TipoContribuicaoPisCofins";
        }
        #endregion

        #region Campos de textos
        public const string Basica = "Alíquota Básica";
        public const string Especifica = "Alíquotas Específicas";
        #endregion

        #region Obberel.DI
        /// <summary>
        /// Rebuilds the two-entry list on every raise of OnBeforeLoadValues. Unlike the regime,
        /// credit and asset-use domains here, it has no None entry.
        /// </summary>
        private void TipoContribuicaoPisCofins_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new TipoContribuicao() { ID = TipoContribuicaoEnum.Basica, Description = Basica},
                new TipoContribuicao() { ID = TipoContribuicaoEnum.Especifica, Description = Especifica}
            };
        }
        #endregion
    }
}
