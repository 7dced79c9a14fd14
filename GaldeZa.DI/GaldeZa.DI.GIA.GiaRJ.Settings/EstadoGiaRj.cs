/*
 * Maps a two-letter state abbreviation to a two-digit numeric code, with 0 meaning no match.
 */
namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class EstadoGiaRj
    {
        /// <summary>
        /// Matching is exact and case-sensitive. "RJ" gives 33, while "rj", null or any unlisted
        /// text gives 0. Callers get 0 rather than an exception for input that is not recognized.
        /// </summary>
        public static int GetCodigoEstado(string uf)
        {
            var estado = 0;
            // The codes fall into bands by leading digit: 11 to 17, 21 to 29, 31 to 35, 41 to 43
            // and 50 to 53. No case yields 0, so 0 can safely mean no match. Each abbreviation
            // appears once, so there is no order dependence between cases.
            switch (uf)
            {
                case ("RO"):
                    estado = 11;
                    break;
                case ("AC"):
                    estado = 12;
                    break;
                case ("AM"):
                    estado = 13;
                    break;
                case ("RR"):
                    estado = 14;
                    break;
                case ("PA"):
                    estado = 15;
                    break;
                case ("AP"):
                    estado = 16;
                    break;
                case ("TO"):
                    estado = 17;
                    break;
                case ("MA"):
                    estado = 21;
                    break;
                case ("PI"):
                    estado = 22;
                    break;
                case ("CE"):
                    estado = 23;
                    break;
                case ("RN"):
                    estado = 24;
                    break;
                case ("PB"):
                    estado = 25;
                    break;
                case ("PE"):
                    estado = 26;
                    break;
                case ("AL"):
                    estado = 27;
                    break;
                case ("SE"):
                    estado = 28;
                    break;
                case ("BA"):
                    estado = 29;
                    break;
                case ("MG"):
                    estado = 31;
                    break;
                case ("ES"):
                    estado = 32;
                    break;
                case ("RJ"):
                    estado = 33;
                    break;
                case ("SP"):
                    estado = 35;
                    break;
                case ("PR"):
                    estado = 41;
                    break;
                case ("SC"):
                    estado = 42;
                    break;
                case ("RS"):
                    estado = 43;
                    break;
                case ("MS"):
                    estado = 50;
                    break;
                case ("MT"):
                    estado = 51;
                    break;
                case ("GO"):
                    estado = 52;
                    break;
                case ("DF"):
                    estado = 53;
                    break;

            }

            // Starts as 0 and is set by at most one case, so the caller can test for 0 to detect
            // an unknown abbreviation.
            return estado;
        }
    }
}
