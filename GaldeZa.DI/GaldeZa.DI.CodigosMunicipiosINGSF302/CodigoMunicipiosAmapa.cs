using System.Collections.Generic;

namespace GaldeZa.DI.CodigosMunicipiosINGSF302
{
    /// <summary>Os códigos de município da IN GSF 302 (código IBGE → código e nome): a tabela deste estado não veio com o programa, e segue vazia.</summary>
    public class CodigoMunicipiosAmapa
    {
        public static Dictionary<string, KeyValuePair<string, string>> MunicipiosAP => new Dictionary<string, KeyValuePair<string, string>>();
    }
}
