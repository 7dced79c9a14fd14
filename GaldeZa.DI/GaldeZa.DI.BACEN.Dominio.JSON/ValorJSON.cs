/*
 * A single dated value; valor is typed as object, so Json.NET writes whatever runtime type it
 * holds.
 */
using Newtonsoft.Json;

namespace GaldeZa.DI.BACEN.Dominio.JSON
{
    public class ValorJSON
    {

        [JsonProperty(PropertyName = "@dtBase")]
        public string dtBase { get; set; }

        [JsonProperty(PropertyName = "@valor")]
        public object valor { get; set; }
    }
}
