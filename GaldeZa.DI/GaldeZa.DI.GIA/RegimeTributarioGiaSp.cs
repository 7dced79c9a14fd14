/*
 * Sets up the lookup table of tax regimes, keyed by RegimeTributarioGiaSpEnum and bound to the
 * table named in Definition.TableName. When the base raises OnBeforeLoadValues, the constructor's
 * handler supplies five seed rows, each pairing an enum value with its description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.GIA
{
    public class RegimeTributarioGiaSp : TableAdapterDomain<RegimeTributarioGiaSpEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "RegimeTributarioGiaSp";
        }

        public RegimeTributarioGiaSp() : base(Definition.TableName) { OnBeforeLoadValues += RegimeTributarioGiaSp_OnBeforeLoadValues; }

        /// <summary>
        /// Assigns a fresh list on every call rather than appending, so repeated loads never pile
        /// up duplicate seed rows.
        /// </summary>
        private void RegimeTributarioGiaSp_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>() {
                new RegimeTributarioGiaSp(){ ID = RegimeTributarioGiaSpEnum.None, Description = "Não Definido" }
                , new RegimeTributarioGiaSp(){ ID = RegimeTributarioGiaSpEnum.RegimePeriodicoDeApuracao, Description = "Regime Periódico de Apuração" }
                , new RegimeTributarioGiaSp(){ ID = RegimeTributarioGiaSpEnum.RegimePorEstimativa, Description = "Regime Por Estimativa" }
                , new RegimeTributarioGiaSp(){ ID = RegimeTributarioGiaSpEnum.RegimePeriodicoDeApuracaoDispensado, Description = "RPA-Dispensado" }
                , new RegimeTributarioGiaSp(){ ID = RegimeTributarioGiaSpEnum.SimplesSt, Description = "Simples-ST" }
            };
        }
    }
}
