using System.Linq;
using GaldeZa.DI.CodigosMunicipiosINGSF302;

namespace GaldeZa.DI.DeclanRJ
{
    /// <summary>Código do município do Rio de Janeiro na DECLAN-IPM, pelo código IBGE ou pelo nome.</summary>
    public class ServicoCodigoDeclan
    {
        public string ObterCodigoDeclan(string municipio)
        {
            if (string.IsNullOrEmpty(municipio))
                return string.Empty;

            var municipios = CodigoMunicipiosRioDeJaneiro.MunicipiosRJ;
            if (municipios.TryGetValue(municipio.Trim(), out var codigo))
                return codigo.Key;

            return municipios.Values.FirstOrDefault(c => string.Equals(c.Value, municipio.Trim(), System.StringComparison.OrdinalIgnoreCase)).Key ?? string.Empty;
        }
    }
}
