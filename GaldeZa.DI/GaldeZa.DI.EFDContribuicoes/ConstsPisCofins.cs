/*
 * Shared tables of PIS/Cofins CST codes, CFOP codes and register identifiers, kept as static
 * string arrays and strings. Every value is text, and each comparison against these tables matches
 * exact strings. A CST of "1" therefore never equals "01", and a numeric CFOP has to be turned
 * into its four-digit text first. Public members are visible to any caller. Internal ones are
 * visible only inside this assembly.
 */
namespace GaldeZa.DI.EFDContribuicoes {
    /// <summary>
    /// A static class cannot be instantiated, so each table exists once, initialized the first time
    /// the type is used.
    /// </summary>
    public static class ConstsPisCofins {
        /// <summary>
        /// Eleven CST codes: "01" through "09", then "49" and "99". These fields are neither
        /// readonly nor const, so other code can assign a new array to them.
        /// </summary>
        public static string[] CstRegisto1900 = new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "49", "99" };

        /// <summary>
        /// Six codes, "04" through "09", each also present in CstRegisto1900. Readonly stops
        /// reassignment of the field but not changes to the array's elements.
        /// </summary>
        public static readonly string[] CstRegistroM400eM800 = new string[]{
            "04", // - Revenda a Aliquota 0 (Zero)
            "05", // - Aliquota ST
            "06", // - Aliquota zero
            "07", // - Operação Isenta
            "08", // - Sem incidendia da contribuição
            "09"  // - Suspensão da contribuição
        };

        /// <summary>
        /// Seventeen CFOPs: eight 1xxx/2xxx pairs from 250 to 257 that share their last three
        /// digits, plus "3251", which has no 1xxx or 2xxx partner.
        /// </summary>
        internal static readonly string[] CfopAquisicaoEnergiaEletrica = {
            "1250", "2250",
            "1251", "2251",
            "1252", "2252",
            "1253", "2253",
            "1254", "2254",
            "1255", "2255",
            "1256", "2256",
            "1257", "2257", "3251", };

        /// <summary>
        /// Eighteen CFOPs in nine pairs, 5250/6250 through 5258/6258, so this list runs one step
        /// further (258) than the acquisition list above.
        /// </summary>
        internal static readonly string[] CfopFornecimentoEnergia = {
            "5250", "6250",
            "5251", "6251",
            "5252", "6252",
            "5253", "6253",
            "5254", "6254",
            "5255", "6255",
            "5256", "6256",
            "5257", "6257",
            "5258", "6258" };

        /// <summary>
        /// Register identifiers are stored as plain strings, not constants, so they cannot be used
        /// in switch case labels.
        /// </summary>
        public static string REGISTRO_F120 = "F120";
        public static string REGISTRO_F100 = "F100";
        /// <summary>
        /// Five fields are declared in one statement. RegistroC601 uses a different naming style
        /// but holds the same kind of register code.
        /// </summary>
        public static string REGISTRO_C181 = "C181", REGISTRO_C185 = "C185", REGISTRO_D601 = "D601", REGISTRO_D605 = "D605", RegistroC601 = "C601";

        /// <summary>
        /// Eight CST codes: "67", "70" through "75", and "99".
        /// </summary>
        public static string[] CST_Sem_Direito_Credito = new string[] {
                                                                        "67", // - Outras Operações de Saída
                                                                        "70", // - Operação de Aquisição sem Direito a Crédito
                                                                        "71", // - Operação de Aquisição com Isenção
                                                                        "72", // - Operação de Aquisição com Suspensão
                                                                       "73", // - Operação de Aquisição a Alíquota Zero
                                                                       "74"  , // - Operação de Aquisição sem incidência da Contribuição
                                                                        "75", // - Operação de Aquisição por Substituição Tributária
                                                                       "99" // - Outras Operações
                                                                        };

        /// <summary>
        /// Eleven entry CFOPs: 1301–1306 and 2302–2306. The 2xxx range starts at 2302 and has no
        /// "2301".
        /// </summary>
        internal static readonly string[] CfopsEntradaServicoTelecomunicacao = new[] {      "1301",
                                                                                            "1302",
                                                                                            "1303",
                                                                                            "1304",
                                                                                            "1305",
                                                                                            "1306",
                                                                                            "2302",
                                                                                            "2303",
                                                                                            "2304",
                                                                                            "2305",
                                                                                            "2306",};

        /// <summary>
        /// Fourteen exit CFOPs: 5301–5307 and 6301–6307, with every suffix from 301 to 307 present
        /// for both the 5xxx and 6xxx ranges.
        /// </summary>
        internal static readonly string[] CfopsSaidaServicoTelecomunicacao = new[] {       "5301",
                                                                                           "5302",
                                                                                           "5303",
                                                                                           "5304",
                                                                                           "5305",
                                                                                           "5306",
                                                                                           "5307",
                                                                                           "6301",
                                                                                           "6302",
                                                                                           "6303",
                                                                                           "6304",
                                                                                           "6305",
                                                                                           "6306",
                                                                                           "6307", };

        /// <summary>
        /// A one-element array holding only "2122". It is kept as an array so it can be checked the
        /// same way as the other CFOP lists.
        /// </summary>
        internal static readonly string[] CfopsEntradaC600 = new[] {
                                                                        "2122", };
    }
}
