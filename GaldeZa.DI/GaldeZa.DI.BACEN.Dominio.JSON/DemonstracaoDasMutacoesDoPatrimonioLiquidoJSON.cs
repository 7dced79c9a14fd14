/*
 * Section for the statement of changes in equity, holding accounts with "@"-named id, level,
 * description and parent, and two lists of dated values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.BACEN.Dominio.JSON
{
    public class DemonstracaoDasMutacoesDoPatrimonioLiquidoContaJSON
    {

        [JsonProperty(PropertyName = "@id")]
        public string id { get; set; }

        [JsonProperty(PropertyName = "@nivel")]
        public string nivel { get; set; }

        [JsonProperty(PropertyName = "@descricao")]
        public string descricao { get; set; }

        [JsonProperty(PropertyName = "@contaPai")]
        public string contaPai { get; set; }


        public List<ValorJSON> valoresIndividualizados { get; set; } = new List<ValorJSON>();

        public List<ValorJSON> valoresConsolidados { get; set; } = new List<ValorJSON>();

        /// <summary>
        /// Json.NET's ShouldSerialize hook leaves an empty consolidated list out entirely. Renaming
        /// the property without also renaming this method would make the list always be written.
        /// </summary>
        public bool ShouldSerializevaloresConsolidados()
        {
            return valoresConsolidados.Any();
        }

    }

    public class DemonstracaoDasMutacoesDoPatrimonioLiquidoJSON
    {
        public List<DemonstracaoDasMutacoesDoPatrimonioLiquidoContaJSON> contas { get; set; } = new List<DemonstracaoDasMutacoesDoPatrimonioLiquidoContaJSON>();
    }
}
