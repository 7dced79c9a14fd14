/*
 * Translates tax data into the short codes the Rio de Janeiro DES layout uses, and pulls the
 * street type from an address.
 */
namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public class ExtensoesDesRioJaneiroRj
    {
        public string IdentificacaoServicoDesRioJaneiroRj(decimal issRetido)
        {
            // A withheld ISS of zero or less gives "N"; any positive amount gives "S".
            if (issRetido <= (decimal)0)
            {
                return "N";
            }

            return "S";
        }
        public string TributacaodeServicodaNotaRioJaneiroRj(string localprestacao)
        {
            // No place of service, null or empty, gives "01"; any other value gives "02".
            if (string.IsNullOrEmpty(localprestacao))
            {
                return "01";
            }

            return "02";
        }

        /// <summary>
        /// Maps regime codes to layout codes, for example "10" to "05" and "12" to "06"; null,
        /// empty or unlisted values give "00".
        /// </summary>
        public string RegimeEspecialTributacaoJaneiroRj(string tipoRegime)
        {
            if (string.IsNullOrEmpty(tipoRegime))
            {
                return "00";
            }
            if (tipoRegime == "9")
            {
                return "01";
            }
            if (tipoRegime == "2")
            {
                return "02";
            }
            if (tipoRegime == "3")
            {
                return "03";
            }
            if (tipoRegime == "4")
            {
                return "04";
            }
            if (tipoRegime == "10")
            {
                return "05";
            }
            if (tipoRegime == "12")
            {
                return "06";
            }

            return "00";
        }
        public string TipoDocumentoDesRioJaneiroRj(string model,string codigoIbge)
        {
            if (model == "3A")
            {
                return "4";
            }
            // "99" is returned only when model "99" comes with code "9999999"; model "99" with any
            // other code gives "1".
            if (model == "99" && codigoIbge == "9999999")
            {
                return "99";
            }

            return "1";
        }

        /// <summary>
        /// Collects characters up to the first space, so "Rua das Flores" gives "Rua"; an empty
        /// string gives an empty result and a null address throws on Length.
        /// </summary>
        public string ObterTipoEndereco(string endereco)
        {
            string tipo = string.Empty;
            for (var i = 0; i < endereco.Length - 1; i++)
            {
                if (endereco.Substring(i, 1) == " ")
                {
                    break;
                }
                tipo += endereco.Substring(i, 1);
            }
            return tipo;
        }
    }
}
