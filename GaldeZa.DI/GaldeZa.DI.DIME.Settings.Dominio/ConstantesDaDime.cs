/*
 * Holds fixed text labels and a list of CFOP codes for the DIME settings, plus a plain holder
 * class for special-authorization credit entries.
 */
namespace GaldeZa.DI.DIME.Settings.Dominio
{
    public static class ConstantesDaDime
    {
        public const string Nao_Exigido_Na_Portaria_SEF_143_22 = "Não exigido na Portaria SEF 143/22";
        public const string Dois_e_Meio_Porcento_Icms_Exonerado = "2,5% do ICMS Exonerado";
        public const string Quatro_Decimo_Porcento_Fumdes_BC_ICMS = "0,4% da BC ICMS - FUMDES";
        public const string Quatro_Decimo_Porcento_Social_BC_ICMS = "0,4% da BC ICMS - (FUNDO SOCIAL + FUMDES)";
        public const string Quatro_e_Meio_Icms_Exonerado = "4,5% do ICMS Exonerado";
        /// <summary>
        /// Holds the same text as Nao_Exigido_Na_Portaria_SEF_143_22, so a value compared against
        /// either constant matches both.
        /// </summary>
        public const string Nao_Exigido_Na_Portaria_SEF = "Não exigido na Portaria SEF 143/22";
        public const string Dois_Porcento_Icms_Exonerado = "2% do ICMS Exonerado";

        /// <summary>
        /// Five CFOP codes kept as four-digit strings rather than numbers.
        /// </summary>
        public static readonly string[] CfopsCampo116 =
            new[] { "1410", "1411", "1918", "2410", "2411" };
    }

    /// <summary>
    /// A plain data holder with a declaration number, a decimal amount and a Sefaz text, and no
    /// validation.
    /// </summary>
    public class CreditosAutorizacaoEspeciais
    {
        public string NumDeclaracao { get; set; }
        public decimal Valor { get; set; }
        public string Sefaz { get; set; }

    }
}
