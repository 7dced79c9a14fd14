/*
 * Holds shared constants for the PisCofins code: record identifiers, the Excel column headers to
 * look for, and fixed lists of CST and CFOP codes that values are compared against.
 */
namespace GaldeZa.DI.PisCofins
{
    public static class ConstsPisCofins
    {
        public const string REGISTRO_F120 = "F120";         //F120 - Identificação dos Bens Incorporados, Adquiridos Ou Recebidos Em Arrendamento Mercantil
        public const string REGISTRO_F100 = "F100";         //F100 - Demais Documentos e Operações Geradoras de Contribuição e Créditos
        public const string ColunaCSTExcel = "CST";                                             //Valor CST no excel que interessa                                                                
        public const string ColunaNumProcessoChaveNfeExcel = "Número do processo (Chave da Nfe)";
        public const string ColunaDescricaoOperacoesChaveNfeExcel = "Descrição Operações (Chave da Nfe)";
        /// <summary>
        /// Holds eleven two-digit CST codes as strings with leading zeros; the six codes in
        /// CstRegistroM400eM800 are all among them.
        /// </summary>
        public static string[] CstRegisto1900 = new string[] { "01","02", "03", "04", "05", "06", "07", "08", "09", "49", "99" };
        internal static readonly string[] CstRegistroM400eM800 = new string[] { "04", "05", "06", "07", "08", "09"};
        /// <summary>
        /// Holds sixteen codes in pairs that differ only in the first digit, 1 or 2; each pair
        /// shares its last three digits, which run from 250 through 257.
        /// </summary>
        internal static readonly string[] CfopAquisicaoEnergiaEletrica = new string[] {"1250", "2250","1251", "2251",
                                                                         "1252", "2252", "1253", "2253",
                                                                         "1254", "2254", "1255", "2255",
                                                                         "1256", "2256", "1257", "2257"
                                                                        };
        /// <summary>
        /// Holds eighteen codes built the same way with first digits 5 and 6; the last three digits
        /// run from 250 through 258, one pair further than the list above.
        /// </summary>
        internal static readonly string[] CfopFornecimentoEnergia = new string[] {"5250", "6250","5251", "6251",
                                                                      "5252", "6252", "5253", "6253",
                                                                      "5254", "6254", "5255", "6255",
                                                                      "5256", "6256", "5257", "6257",
                                                                      "5258", "6258"
                                                    };
    }
}
