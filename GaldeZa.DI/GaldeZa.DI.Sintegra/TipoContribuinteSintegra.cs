/*
 * Lookup table of TipoContriuinteSintegraEnum values, stored under "TipoContriuinteSintegraEnum".
 * On OnBeforeLoadValues it supplies three contributor types, simplified regime or normal regime,
 * each with its annual-revenue band, which SintegraSetting.TipoContribuinte refers to by number.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Sintegra
{
    public class TipoContribuinteSintegra : TableAdapterDomain<TipoContriuinteSintegraEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoContriuinteSintegraEnum";
        }

        public TipoContribuinteSintegra() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoContribuinteSintegra_OnBeforeLoadValues;

        }

        private void TipoContribuinteSintegra_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Rebuilt on every event. The descriptions are upper-case text that includes the
            // revenue range for each regime.
            InicialValues = new List<TableAdapter>
            {
                new TipoContribuinteSintegra() {ID = TipoContriuinteSintegraEnum.RegimeSimples, Description = "ENQUADRADO NO SIMPLES RECEITA ANUAL DE R$ 36 MIL A R$1,8 MILHÕES"},
                new TipoContribuinteSintegra() {ID = TipoContriuinteSintegraEnum.RegimeNormal, Description = "REGIME NORMAL RECEITA ANUAL DE R$ 36 MIL A R$ 1,8 MILHÕES"},
                new TipoContribuinteSintegra() {ID = TipoContriuinteSintegraEnum.RegimeSuperior, Description = "REGIME NORMAL RECEITA ANUAL SUPERIOR A R$ 1,8 MILHÕES"}
            };

        }
    }
}
