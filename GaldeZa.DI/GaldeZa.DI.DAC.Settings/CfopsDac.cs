/*
 * Builds the CFOP lists used by the DAC registers as arrays of four-digit strings. Each list is
 * written as three-digit suffixes and expanded by the private helpers. Entry lists get both the
 * in-state and the interstate prefix, exit lists likewise, and foreign lists get one explicit
 * prefix. The lists overlap, so a CFOP can sit in more than one group; for example, 1902 is in
 * both cfopsEntradasOutras and cfopEntradasRetornos.
 */
using System.Linq;

namespace GaldeZa.DI.DAC.Settings
{
    /// <summary>
    /// Os CFOPs de cada grupo de operações que os registros da DAC somam, pela tabela de CFOP (Convênio s/nº de 1970):
    /// as entradas e as saídas no estado (1/5) e de ou para outro estado (2/6), e as do exterior (3/7) à parte.
    /// </summary>
    public static class CfopsDac
    {
        // Entradas no estado e de outro estado.
        public static readonly string[] CfopsEntradasCompras = Entradas(101, 102, 111, 113, 116, 117, 118, 120, 121, 122, 124, 125, 126, 128, 401, 403);
        /// <summary>
        /// Codes 651 to 664 also go through Entradas here, so they become entry codes such as 1651
        /// and 2664.
        /// </summary>
        public static readonly string[] CfopsEnergiaEletricaPetroleo = Entradas(251, 252, 253, 254, 255, 256, 257, 651, 652, 653, 658, 659, 660, 661, 662, 663, 664);
        public static readonly string[] cfopsEntradasTransferencias = Entradas(151, 152, 153, 154, 408, 409);
        public static readonly string[] cfopsEntradasDevolucoesAnulacoes = Entradas(201, 202, 203, 204, 205, 206, 207, 208, 209, 212, 410, 411, 503, 504, 505, 506, 553);
        public static readonly string[] cfopsEntradasComunicacoes = Entradas(301, 302, 303, 304, 305, 306);
        public static readonly string[] cfopsEntradasTransportes = Entradas(351, 352, 353, 354, 355, 356, 360);
        public static readonly string[] cfopsEntradasAtivoImob = Entradas(406, 551, 552);
        public static readonly string[] cfopsEntradasMatUsoConsumo = Entradas(407, 556, 557);
        public static readonly string[] cfopsEntradasOutras = Entradas(901, 902, 903, 904, 905, 906, 907, 908, 909, 910, 911, 912, 913, 914, 915, 916, 917, 918, 919, 920, 921, 922, 923, 924, 925, 926, 931, 932, 933, 934, 949);
        /// <summary>
        /// Together with cfopTransfMaterial (557), this list holds the same codes as
        /// cfopsEntradasMatUsoConsumo; likewise, 552 in cfopTransfParaAtivoImob is also in
        /// cfopsEntradasAtivoImob.
        /// </summary>
        public static readonly string[] cfopAquisicaoMaterial = Entradas(407, 556);
        public static readonly string[] cfopTransfParaAtivoImob = Entradas(552);
        public static readonly string[] cfopTransfMaterial = Entradas(557);
        public static readonly string[] cfopEntradasRetornos = Entradas(414, 415, 554, 902, 903, 906, 907, 909, 913, 914, 916, 921, 925);
        public static readonly string[] cfopOutrasEntradasAquisicoes = Entradas(555, 910, 911, 922, 923, 924, 926, 933, 934, 949);

        /// <summary>Ressarcimento do ICMS retido por substituição tributária.</summary>
        public static readonly string[] cfopRessarcimentoIcmsSt = Entradas(603);

        /// <summary>Entradas de outro estado de mercadorias sujeitas à substituição tributária.</summary>
        public static readonly string[] cfopsEntradasInterestadualComSTSemCaceal = Cfops(2000, 401, 403, 406, 407, 408, 409, 410, 411, 414, 415);

        // Entradas do exterior.
        public static readonly string[] cfopsExteriorDevolucoesAnulacoesEntradas = Cfops(3000, 201, 202, 205, 206, 207, 211, 503, 553);
        public static readonly string[] cfopsExteriorComunicacoesEntradas = Cfops(3000, 301);
        public static readonly string[] cfopsExteriorAtivoImob = Cfops(3000, 551);
        public static readonly string[] cfopsExteriorMatUsoConsumo = Cfops(3000, 556);
        public static readonly string[] cfopsExteriorOutrasEntradas = Cfops(3000, 930, 949);

        // Saídas no estado e para outro estado.
        public static readonly string[] cfopsSaidasVendas = Saidas(101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 122, 123, 124, 125, 401, 402, 403, 405, 651, 652, 653, 654, 655, 656, 667);
        /// <summary>
        /// The suffixes 552, 557, 658 and 659 become transfer exits here, such as 5552 and 6659,
        /// while the same suffixes sit in other lists on the entry side.
        /// </summary>
        public static readonly string[] cfopsSaidasTransferencias = Saidas(151, 152, 153, 155, 156, 408, 409, 552, 557, 658, 659);
        public static readonly string[] cfopsSaidasDevolucoesAnulacoes = Saidas(201, 202, 205, 206, 207, 208, 209, 210, 410, 411, 412, 413, 503, 553, 555, 556, 660, 661, 662);
        public static readonly string[] cfopsSaidasEnergia = Saidas(251, 252, 253, 254, 255, 256, 257, 258);
        public static readonly string[] cfopsSaidasComunicacoes = Saidas(301, 302, 303, 304, 305, 306, 307);
        public static readonly string[] cfopsSaidasTransportes = Saidas(351, 352, 353, 354, 355, 356, 357, 359, 360);
        public static readonly string[] cfopsSaidasOutras = Saidas(901, 902, 903, 904, 905, 906, 907, 908, 909, 910, 911, 912, 913, 914, 915, 916, 917, 918, 919, 920, 921, 922, 923, 924, 925, 926, 927, 928, 929, 931, 932, 933, 934, 949);

        /// <summary>Vendas a consumidor final, que o registro 23 soma como receita.</summary>
        public static readonly string[] cfopsSaidasSimplificado = Saidas(102, 107, 108, 405);

        // Saídas para o exterior.
        public static readonly string[] cfopsExteriorComunicacoes = Cfops(7000, 301);
        /// <summary>
        /// Only communications and the "outras" codes are listed for exits abroad; a code such as
        /// 7101 is in no list of this class.
        /// </summary>
        public static readonly string[] cfopsExteriorOutras = Cfops(7000, 930, 949);

        /// <summary>
        /// Adds 1000 and then 2000 to every suffix and concatenates the results, so all in-state
        /// codes come first: Entradas(101, 102) gives "1101", "1102", "2101", "2102".
        /// </summary>
        private static string[] Entradas(params int[] codigos) => Cfops(1000, codigos).Concat(Cfops(2000, codigos)).ToArray();

        /// <summary>
        /// Works like Entradas with 5000 and 6000: Saidas(102) gives "5102", "6102".
        /// </summary>
        private static string[] Saidas(params int[] codigos) => Cfops(5000, codigos).Concat(Cfops(6000, codigos)).ToArray();

        /// <summary>
        /// Each code is the group plus the suffix, as text: Cfops(3000, 201) gives "3201". A suffix
        /// of 1000 or more would carry into the leading digit.
        /// </summary>
        private static string[] Cfops(int grupo, params int[] codigos) => codigos.Select(c => (grupo + c).ToString()).ToArray();
    }
}
