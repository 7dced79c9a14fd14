/*
 * Builds the CFOP code groups for the DAPI entry and exit lines and the ICMS CST groups, and
 * offers filters that cut a CFOP group down to one origin by its first digit. Each CFOP group is
 * made by pairing every leading digit in a string with every three-digit ending. A caller takes a
 * group such as CfopsEntradasCompras and passes it to DentroDoEstadoEntradas, ForaDoEstadoEntradas
 * or Exterior to get the codes for one origin. All members are static and built once when the
 * class is first used.
 */
using System.Linq;

namespace GaldeZa.DI.DAPI.Settings
{
    /// <summary>Grupos de CFOP e de CST do ICMS das linhas da DAPI (MG): entradas 1/2/3 e saídas 5/6/7 (dentro do estado, fora dele, exterior).</summary>
    public static class ConstantesDapi
    {
        /// <summary>
        /// Takes each character of origens in turn and puts it in front of every ending, so codes
        /// come out grouped by origin. For example, Cfops("12", "101", "102") gives 1101, 1102,
        /// 2101, 2102.
        /// </summary>
        private static string[] Cfops(string origens, params string[] finais) =>
            origens.SelectMany(o => finais.Select(f => o + f)).ToArray();

        /// <summary>
        /// The shared endings for the entry and exit "other" groups. This field has to stay above
        /// the fields that use it, because static initializers run in text order and a field
        /// declared later would still be null when they run.
        /// </summary>
        private static readonly string[] Outras =
        {
            "901", "902", "903", "904", "905", "906", "907", "908", "909", "910", "911", "912", "913", "914", "915", "916",
            "917", "918", "919", "920", "921", "922", "923", "924", "925", "926", "931", "932", "933", "934", "949"
        };

        /// <summary>
        /// The entry groups use the origins 1, 2 and 3. For example, the ending 101 gives 1101,
        /// 2101 and 3101.
        /// </summary>
        public static readonly string[] CfopsEntradasCompras = Cfops("123", "101", "102", "111", "113", "116", "117", "118", "120", "121", "122", "126", "128", "401", "403", "651", "652", "653");
        public static readonly string[] CfopsEntradasTransferencias = Cfops("123", "151", "152", "153", "154", "408", "409", "658", "659");
        public static readonly string[] CfopsEntradasDevolucoes = Cfops("123", "201", "202", "203", "204", "208", "209", "410", "411", "660", "661", "662");
        public static readonly string[] CfopsEnergiaEletrica = Cfops("123", "251", "252", "253", "254", "255", "256", "257");
        public static readonly string[] CfopsEntradasComunicacoes = Cfops("123", "301", "302", "303", "304", "305", "306");
        public static readonly string[] CfopsEntradasTransportes = Cfops("123", "351", "352", "353", "354", "355", "356", "360");
        public static readonly string[] CfopsEntradasAtivoImob = Cfops("123", "406", "551", "552", "553", "554", "555");
        public static readonly string[] CfopsEntradasMatUsoConsumo = Cfops("123", "407", "556", "557");
        public static readonly string[] CfopsEntradasOutras = Cfops("123", Outras);

        /// <summary>
        /// The exit groups use the origins 5, 6 and 7, so 7xxx export codes belong to the same
        /// arrays as the in-state and out-of-state codes.
        /// </summary>
        public static readonly string[] CfopsSaidasVendas = Cfops("567", "101", "102", "103", "104", "105", "106", "109", "110", "111", "112", "113", "114", "115", "116", "117", "118", "119", "120", "122", "123", "124", "125", "401", "402", "403", "405", "651", "652", "653", "654", "655", "656", "667");
        public static readonly string[] CfopsSaidasTransferencias = Cfops("567", "151", "152", "153", "155", "156", "408", "409", "658", "659");
        public static readonly string[] CfopsSaidasDevolucoes = Cfops("567", "201", "202", "205", "206", "207", "208", "209", "210", "410", "411", "412", "413", "503", "553", "555", "556", "660", "661", "662");
        public static readonly string[] CfopsSaidasEnergia = Cfops("567", "251", "252", "253", "254", "255", "256", "257", "258");
        public static readonly string[] CfopsSaidasComunicacoes = Cfops("567", "301", "302", "303", "304", "305", "306", "307");
        public static readonly string[] CfopsSaidasTransportes = Cfops("567", "351", "352", "353", "354", "355", "356", "357", "359", "360");
        public static readonly string[] CfopsSaidasOutras = Cfops("567", Outras);

        /// <summary>
        /// Each CST array is a literal of its own. CstIsencaoReducao has the same codes as
        /// CstIsentas and CstReducao together, and CstSuspensaoDiferimentoSubstituicaoTributaria
        /// has the same codes as CstSuspensas, CstDifereridas and CstSubstituicao together. If you
        /// change a small group, change the matching combined array too.
        /// </summary>
        public static readonly string[] CstIsentas = { "40" };
        public static readonly string[] CstReducao = { "20", "70" };
        public static readonly string[] CstIsencaoReducao = { "20", "40", "70" };
        public static readonly string[] CstDifereridas = { "51" };
        public static readonly string[] CstSuspensas = { "50" };
        public static readonly string[] CstSubstituicao = { "10", "30", "60", "70" };
        public static readonly string[] CstSuspensaoDiferimentoSubstituicaoTributaria = { "10", "30", "50", "51", "60", "70" };

        /// <summary>
        /// Each filter checks only the first character and returns a new array in the input order.
        /// For example, DentroDoEstadoEntradas(CfopsEntradasCompras) keeps only the 1xxx codes. A
        /// null array throws.
        /// </summary>
        public static string[] DentroDoEstadoEntradas(string[] cfops) => cfops.Where(c => c.StartsWith("1")).ToArray();
        public static string[] ForaDoEstadoEntradas(string[] cfops) => cfops.Where(c => c.StartsWith("2")).ToArray();
        public static string[] DentroDoEstadoSaidas(string[] cfops) => cfops.Where(c => c.StartsWith("5")).ToArray();
        public static string[] ForaDoEstadoSaidas(string[] cfops) => cfops.Where(c => c.StartsWith("6")).ToArray();
        /// <summary>
        /// Unlike the other filters, Exterior keeps both 3xxx entries and 7xxx exits, so it works
        /// on either kind of group.
        /// </summary>
        public static string[] Exterior(string[] cfops) => cfops.Where(c => c.StartsWith("3") || c.StartsWith("7")).ToArray();
    }
}
