/*
 * Appends to each of 27 two-letter codes its 1-based position in their alphabetical order, and
 * returns any other input as it was.
 */
namespace GaldeZa.DI.DCTF.Settings
{
    public static class DctfExtensions
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "sp" or " SP" come back unchanged. So does
        /// null, which matches no case.
        /// </summary>
        public static string NumerarEstados(string estado)
        {
            switch (estado)
            {
                // Numbers follow the alphabetical order of the codes, so the suffix is one or two
                // digits: AC becomes AC1, MA becomes MA10, TO becomes TO27.
                case "AC": estado = "AC1"; break; case "AL": estado = "AL2"; break; case "AM": estado = "AM3"; break;
                case "AP": estado = "AP4"; break; case "BA": estado = "BA5"; break; case "CE": estado = "CE6"; break;
                case "DF": estado = "DF7"; break; case "ES": estado = "ES8"; break; case "GO": estado = "GO9"; break;
                case "MA": estado = "MA10"; break; case "MG": estado = "MG11"; break; case "MS": estado = "MS12"; break;
                case "MT": estado = "MT13"; break; case "PA": estado = "PA14"; break; case "PB": estado = "PB15"; break;
                case "PE": estado = "PE16"; break; case "PI": estado = "PI17"; break; case "PR": estado = "PR18"; break;
                case "RJ": estado = "RJ19"; break; case "RN": estado = "RN20"; break; case "RO": estado = "RO21"; break;
                case "RR": estado = "RR22"; break; case "RS": estado = "RS23"; break; case "SC": estado = "SC24"; break;
                case "SE": estado = "SE25"; break; case "SP": estado = "SP26"; break; case "TO": estado = "TO27"; break;
            }
            return estado;
        }
    }
}
