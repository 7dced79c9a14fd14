/*
 * Translates an ibge string into the eight-digit code returned by GetCodigoMunicipio, using a
 * fixed table of thirteen cases. Any other input, including null, yields an empty string.
 */
namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class ZonaFrancaGiaRj
    {
        /// <summary>
        /// Matching is exact and ordinal, so surrounding spaces or a shorter form find no case. For
        /// example, "1100106" yields "00007332" and "1100105" yields an empty string.
        /// </summary>
        public static string GetCodigoMunicipio(string ibge)
        {
            var codigoIbgemunicipio = string.Empty;
            switch(ibge)
            {
                case "1100106":
                    codigoIbgemunicipio = "00007332";
                    break;
                case "1400100":
                    codigoIbgemunicipio = "00007375";
                    break;
                case "1400159":
                    codigoIbgemunicipio = "00007376";
                    break;
                case "1400456":
                    codigoIbgemunicipio = "00007383";
                    break;
                case "1302603":
                    codigoIbgemunicipio = "00000243";
                    break;
                case "1303536":
                    codigoIbgemunicipio = "00000259";
                    break;
                case "1303569":
                    codigoIbgemunicipio = "00000261";
                    break;
                case "1304062":
                    codigoIbgemunicipio = "00000270";
                    break;
                case "1600303":
                    codigoIbgemunicipio = "00000307";
                    break;
                case "1600600":
                    codigoIbgemunicipio = "00000316";
                    break;
                case "1200104":
                    codigoIbgemunicipio = "00000003";
                    break;
                case "1200203":
                    codigoIbgemunicipio = "00000006";
                    break;
                case "1200252":
                    codigoIbgemunicipio = "00000007";
                    break;
                default:
                    break;

            }
            // Callers must treat the empty result as no match, since no exception is thrown.
            return codigoIbgemunicipio;
        }
    }
}
