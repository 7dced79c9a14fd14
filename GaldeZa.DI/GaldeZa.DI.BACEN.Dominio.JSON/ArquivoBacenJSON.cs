/*
 * Root object for the BACEN JSON file, holding the header values, the list of reference base dates
 * and one object per financial statement. Header properties, and the ids and dates in
 * DataBaseReferenciaJSON, are written under names that start with "@". That prefix is the Json.NET
 * convention for attributes when JSON is converted to XML.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GaldeZa.DI.BACEN.Dominio.JSON
{
    public class ArquivoBacenJSON
    {


        [JsonProperty(PropertyName = "@cnpj")]
        public string cnpj { get; set; }

        [JsonProperty(PropertyName = "@codigoDocumento")]
        public string codigoDocumento { get; set; }

        [JsonProperty(PropertyName = "@tipoRemessa")]
        public string tipoRemessa { get; set; }

        /// <summary>
        /// unidadeMedida is the only numeric header, so it is written as a JSON number and the
        /// other headers as strings.
        /// </summary>
        [JsonProperty(PropertyName = "@unidadeMedida")]
        public int unidadeMedida { get; set; }

        [JsonProperty(PropertyName = "@dataBase")]
        public string dataBase { get; set; }


        /// <summary>
        /// Every collection and statement starts as an empty instance, so a newly created file
        /// serializes empty lists and objects instead of nulls.
        /// </summary>
        public List<DataBaseReferenciaJSON> datasBaseReferencia { get; set; } = new List<DataBaseReferenciaJSON>();


        public BalancoPatrimonialJSON BalancoPatrimonial { get; set; } = new BalancoPatrimonialJSON();

        public DemostracaoResultadoJSON DemonstracaoDoResultado { get; set; } = new DemostracaoResultadoJSON();

        public DemonstracaoResultadoAbrangenteJSON DemonstracaoDoResultadoAbrangente { get; set; } = new DemonstracaoResultadoAbrangenteJSON();

        public DemonstracaoDoFluxoDeCaixaJSON DemonstracaoDosFluxosDeCaixa { get; set; } = new DemonstracaoDoFluxoDeCaixaJSON();

        public DemonstracaoDasMutacoesDoPatrimonioLiquidoJSON DemonstracaoDasMutacoesDoPatrimonioLiquido { get; set; } = new DemonstracaoDasMutacoesDoPatrimonioLiquidoJSON();

    
    }

    public class DataBaseReferenciaJSON
    {
        [JsonProperty(PropertyName = "@id")]
        public string id { get; set; }

        [JsonProperty(PropertyName = "@data")]
        public string data { get; set; }
    }


}
