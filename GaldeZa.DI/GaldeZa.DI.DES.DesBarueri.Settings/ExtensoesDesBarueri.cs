/*
 * Stateless helpers that turn input values into the string codes written in Barueri records. The
 * code mappers fall back to a default for any input they do not match.
 */
namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public class ExtensoesDesBarueri
    {
        public string IdentificacaoServicoDesBarueri(decimal issRetido)
        {
            // Any positive retained amount gives "1"; zero or a negative amount gives "2".
            if (issRetido > 0)
                return "1";

            return "2";
        }

        public string TributacaodeServicodaNotaBarueri(string localprestacao)
        {
            // A null or empty location gives "1"; any other text, even whitespace, gives "2".
            if (string.IsNullOrEmpty(localprestacao))
                return "1";

            return "2";
        }

        //['9']='01',['2']='02',['3']='03',['4']='04',['10']='05',['12']='06'
        public string RegimeEspecialTributacaoBarueri(string tipoRegime)
        {
            // Null, empty and unlisted codes all map to "00". Matching is exact, so " 9" or "09"
            // also give "00", while "10" gives "05".
            if (string.IsNullOrEmpty(tipoRegime))
                return "00";

            if (tipoRegime == "9")
                return "01";

            if (tipoRegime == "2")
                return "02";

            if (tipoRegime == "3")
                return "03";

            if (tipoRegime == "4")
                return "04";

            if (tipoRegime == "10")
                return "05";

            if (tipoRegime == "12")
                return "06";

            return "00";
        }

        public string TipoDocumentoDesBarueri(string model, string codigoIbge)
        {
            if (model == "3A")
                return "4";

            // Model "99" yields "99" only together with that exact code. "99" with any other code
            // falls through to "1", as does every model other than "3A".
            if (model == "99" && codigoIbge == "9999999")
                return "99";

            return "1";
        }

        public string ObterTipoEndereco(string endereco)
        {
            var tipoLogradouro = string.Empty;

            // Copies characters up to the first space: "RUA DAS FLORES" gives "RUA", text with no
            // spaces comes back whole, a leading space gives an empty string, and a null argument
            // throws when Length is read.
            for (int i = 0; i < endereco.Length; i++)
            {
                if (endereco.Substring(i, 1) == " ")
                    break;

                tipoLogradouro += endereco.Substring(i, 1);
            }

            return tipoLogradouro;
        }
    }
}
