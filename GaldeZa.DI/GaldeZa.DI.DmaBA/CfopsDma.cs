/*
 * Holds fixed tables of four-digit CFOP codes and dotted NCM codes as named string arrays, plus
 * extension methods that filter code arrays or Movimento sequences against them. The string[]
 * filters pick codes by first digit: 1 and 2 for entries inside and outside the state, 5 and 6 for
 * the matching exits, and 3 or 7 for abroad. The Movimento filters test CstIcms by substring, Ncm
 * against NcmRegistro66, DocEntry against a caller's list, or Cfop against tables merged at call
 * time. ObterMovimentosEntrada and ObterMovimentosSaidas read the public arrays on each call, so
 * any change callers make to them alters later results. Most Movimento filters return lazy LINQ
 * queries that run only when enumerated.
 */
using System.Linq;

using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>
    /// The class is static so its methods can be extension methods. Fields marked readonly cannot
    /// be reassigned, but callers can still edit their elements; the other arrays can also be
    /// replaced outright.
    /// </summary>
    public static class CfopsDma
    {
        #region "Ref Cfops e Tabelas" 
        /// <summary>
        /// Mixes 5xxx, 6xxx and some 7xxx codes, so "7101", "7102", "7105", "7106" and "7127" also
        /// appear in cfopsSaidasExterior.
        /// </summary>
        public static string[] cfopsSaidasVendas = new string[] {
        "5101", "5102", "5103", "5104", "5105", "5106", "5109", "5110",
        "5111", "5112", "5113", "5114", "5115", "5116", "5117", "5118",
        "5119", "5120", "5122", "5123", "5124", "5125", "6101", "6102",
        "6103", "6104", "6105", "6106", "6107", "6108", "6109", "6110",
        "6111", "6112", "6113", "6114", "6115", "6116", "6117", "6118",
        "6119", "6120", "6122", "6123", "6124", "6125", "7101", "7102",
        "7105", "7106", "7127", "5401", "5402", "5403", "6401", "6402",
        "6403", "5405", "6405", "5655", "6655", "5656", "6656", "5667",
        "6667"
        };

        public static string[] cfopsSaidasTransferencias = new string[] {
        "5151", "5152", "5153", "5155", "5156", "6151", "6152", "6153",
        "6154", "6155", "6156"
        };

        public static string[] cfopsSaidasDevolucoesAnulacoes = new string[] {
        "5201", "5202", "5205", "5206", "5207", "5208", "5209", "5210",
        "5413", "5662", "6201", "6202", "6205", "6206", "6207", "6208",
        "6209", "6210", "6413", "6662"
        };

        public static string[] cfopsSaidasEnergia = new string[] {
        "5251", "5252", "5253", "5254", "5255", "5256", "5257", "5258",
        "6251", "6252", "6253", "6254", "6255", "6256", "6257", "6258"
        };

        public static string[] cfopsSaidasComunicacoes = new string[] {
        "5301", "5302", "5303", "5304", "5305", "5306", "5307", "6301",
        "6302", "6303", "6304", "6305", "6306", "6307"
        };

        public static string[] cfopsSaidasTransportes = new string[] {
        "5351", "5352", "5353", "5354", "5355", "5356", "5357", "5359",
        "6351", "6352", "6353", "6354", "6355", "6356", "6357", "6359"
        };

        /// <summary>
        /// The last five codes equal cfopsExteriorOutras. ObterMovimentosSaidas merges both arrays,
        /// and a repeated code only lengthens the lookup list without changing which movements
        /// match.
        /// </summary>
        public static string[] cfopsSaidasOutras = new string[] {
        "5412", "5413", "5551", "5552", "5553", "5557", "5908", "5909",
        "5949", "5901", "5903", "5915", "5916", "5911", "5912", "5913",
        "5914", "5904", "5415", "5414", "5905", "5906", "5907", "5920",
        "5921", "5554", "5555", "5910", "5917", "5918", "5919", "5922",
        "5923", "5924", "5925", "5926", "5929", "5932", "5451", "5927",
        "5928", "5931", "6412", "6413", "6551", "6552", "6553", "6556",
        "6557", "6908", "6909", "6949", "6901", "6902", "6903", "6924",
        "6915","6916","6911","6912","6913","6914","6904", "6415", "6414",
        "6905","6906","6907","6920","6921","6554","6555","6910","6917",
        "6918","6919","6922","6923","6925","6926","6929","6932","6931",
        "7551","7553","7556","7930","7949"
        };

        /// <summary>
        /// Every code here starts with "7", and all but "7501" also appear in cfopsSaidasVendas.
        /// </summary>
        public static string[] cfopsSaidasExterior = new string[] {
        "7101", "7102", "7105", "7106", "7127", "7501"
        };

        public static string[] cfopsExteriorDevolucoesAnulacoes = new string[] {
        "7201", "7202", "7205", "7206", "7207", "7210", "7211"
        };

        public static string[] cfopsExteriorComunicacoes = new string[] {
        "7301"
        };

        public static string[] cfopsExteriorOutras = new string[] {
        "7551", "7553", "7556", "7930", "7949"
        };

        /// <summary>
        /// Each of the five codes starts with "6" and also sits in an exit array merged by
        /// ObterMovimentosSaidas: "6107" and "6108" in cfopsSaidasVendas, "6258" in
        /// cfopsSaidasEnergia, "6307" in cfopsSaidasComunicacoes and "6357" in
        /// cfopsSaidasTransportes.
        /// </summary>
        public static string[] CfopNaoContribuinteDma = new string[] {
        "6107", "6108", "6258", "6307", "6357"
        };

        /// <summary>
        /// Mixes 1xxx and 2xxx entry codes and is the first array ObterMovimentosEntrada adds to
        /// its lookup list.
        /// </summary>
        public static string[] CfopsEnergiaEletricaPetroleo = new string[] {
        "1251","1252","1253","1254","1255","1256","1257","2252","2253","2254","2255","2257",
        "1651","1654","2651","2653","2658","2659","2660","2661","2663","2664"
        };

        /// <summary>
        /// These three readonly arrays split purchases by origin. Together with "1128" and "2128"
        /// they give exactly the codes of CfopsEntradasCompras.
        /// </summary>
        public static readonly string[] EntradasCompraDentroEstado = new string[] {
        "1101", "1102", "1111", "1113", "1116", "1117", "1118",
        "1120", "1121", "1122", "1124", "1125", "1126",
        "1401", "1403", "1501",
        // energia eletrica... 
        "1652"
        };

        public static readonly string[] EntradasCompraForaEstado = new string[] {
        "2101", "2102", "2111", "2113", "2116", "2117", "2118",
        "2120", "2121", "2122", "2124", "2125", "2126",
        "2401", "2403", "2501",
        // energia eletrica... 
        "2652"
        };

        public static readonly string[] EntradasCompraExterior = new string[] {
        "3101", "3102", "3126", "3127"
        };

        /// <summary>
        /// Equals EntradasCompraDentroEstado, EntradasCompraForaEstado and EntradasCompraExterior
        /// combined, plus "1128" and "2128". ObterMovimentosEntrada reads only this array, not
        /// those three, so a purchase code added there must also be added here to be matched.
        /// </summary>
        public static string[] CfopsEntradasCompras = new string[] {
        "1101", "1102", "1111", "1113", "1116", "1117", "1118","1128","2128",
        "1120", "1121", "1122", "1124", "1125", "1126", "1401","1403", "1501",
        "2101", "2102", "2111", "2113", "2116", "2117", "2118",
        "2120", "2121", "2122", "2124", "2125", "2126", "2401",
        "2403", "2501", "3101", "3102", "3126", "3127", "1652",
        "2652"
        };

        public static string[] cfopsEntradasTransferencias = new string[] {
        "1151", "1152", "1153", "1154", "1408", "1409", "2151",
        "2152", "2153", "2154", "2408", "2409"
        };

        /// <summary>
        /// "2661" here also sits in CfopsEnergiaEletricaPetroleo; ObterMovimentosEntrada merges
        /// both, which only lengthens its lookup list.
        /// </summary>
        public static string[] cfopsEntradasDevolucoesAnulacoes = new string[] {
        "1201", "1202", "1203", "1204", "1205", "1206", "1207", "1208", "1209",
        "1410", "1411", "1503", "1504", "2201", "2202", "2203", "2204", "2205",
        "2206", "2207", "2208", "2209", "2410", "2411", "2503", "2504","1661","2661",
        "1662","2662" 
        };

        public static string[] cfopsEntradasComunicacoes = new string[] {
        "1301", "1302", "1303", "1304", "1305", "1306", "2301",
        "2302", "2303", "2304", "2305", "2306"
        };

        public static string[] cfopsEntradasTransportes = new string[] {
        "1351", "1352", "1353", "1354", "1355", "1356","2351","2352","2353","2354","2355","2356"
        };

        public static string[] cfopsEntradasAtivoImob = new string[] {
        "1406","1551","1553","1554","1555","2406", "2551","2553","2554","2555"
        };

        /// <summary>
        /// Holds exactly the union of cfopsAquisicaoMateriaisConsumo and
        /// cfopsTransferenciaMateriaisConsumo further down.
        /// </summary>
        public static string[] cfopsEntradasMatUsoConsumo = new string[] {
        "1407","1556","1557","2407","2556","2557", "1653", "2653"
        };

        /// <summary>
        /// These twenty codes also open cfopsEntradasOutras in the same order, so
        /// ObterMovimentosEntrada receives each of them from both arrays.
        /// </summary>
        public static string[] cfopEntradasRetornos = new string[] {
        // retorno remessa
        "1924","1901","1919","1925","1902","1915","1916","1904","1415",
        "1414","2924","2901","2919","2925","2902","2915","2916","2904",
        "2415","2414"
        };

        public static string[] cfopsAquisicaoMateriaisConsumo = new string[] {
        "1407","1556","2407","2556","1653","2653"
        };

        public static string[] cfopsTransferenciaMateriaisConsumo = new string[] {
        "1557","2557"
        };

        public static string[] cfopsEntradasOutras = new string[] {
        "1924","1901","1919","1925","1902","1915","1916","1904","1415","1414",
        "2924","2901","2919","2925","2902","2915","2916","2904","2415","2414",
        "1908","1909","1912","1913","1914","1949",
        "1905","1906","1907",
        "1920","1921",
        "1910","1553","1554","1910","1911","1917","1918","1922","1923","1926",
        "2908","2909","2912","2913","2914","2949","2905","2906","2907","2920","2921",
        "2553","2554","2555", "2910","2911","2917","2918","2922","2923",
        // exterior...
        "3949","3553","3930"
        };

        public static string[] cfopsExteriorDevolucoesAnulacoesEntradas = new string[] {
        "3201","3202","3205","3206","3207","3211"
        };

        public static string[] cfopsExteriorComunicacoesEntradas = new string[] {
        "3301"
        };

        public static string[] cfopsExteriorAtivoImob = new string[] {
        "3551","3553"
        };

        public static string[] cfopsExteriorMatUsoConsumo = new string[] {
        "3556"
        };

        public static string[] cfopsExteriorOutrasEntradas = new string[] {
        "3930"
        };

        /// <summary>
        /// The arrays suffixed 40 through 49 hold only codes starting with "1", those suffixed 50
        /// through 58 only codes starting with "2", and those suffixed 60 through 64 only codes
        /// starting with "3". DentroDoEstadoEntradas, ForaDoEstadoEntradas and Exterior therefore
        /// return the matching block unchanged.
        /// </summary>
        public static string[] cfopsEntradasTipo40 = new string[] {
        "1908", "1909"
        };
        public static string[] cfopsEntradasTipo41 = new string[] {
        "1915", "1916", "1901", "1902", "1903"
        };
        public static string[] cfopsEntradasTipo42 = new string[] {
        "1912", "1913"
        };
        public static string[] cfopsEntradasTipo43 = new string[] {
        "1914"
        };
        public static string[] cfopsEntradasTipo44 = new string[] {
        "1949"
        };
        public static string[] cfopsEntradasTipo45 = new string[] {
        "1415","1414","1904"
        };
        public static string[] cfopsEntradasTipo46 = new string[] {
        "1905","1906","1907"
        };
        public static string[] cfopsEntradasTipo47 = new string[] {
        "1920", "1921"
        };
        public static string[] cfopsEntradasTipo48 = new string[] {
        "1910","1553","1554","1910","1911","1917","1918","1919","1922","1923","1924","1925","1926"
        };
        public static string[] cfopsEntradasTipo49 = new string[] {
        "1451","1"
        };

        public static string[] cfopsEntradasOutrasUf50 = new string[] {
        "2908", "2909"
        };
        public static string[] cfopsEntradasOutrasUf51 = new string[] {
        "2901", "2902","2903","2915","2916"
        };
        public static string[] cfopsEntradasOutrasUf52 = new string[] {
        "2912", "2913"
        };
        public static string[] cfopsEntradasOutrasUf53 = new string[] {
        "2914"
        };
        public static string[] cfopsEntradasOutrasUf54 = new string[] {
        "2949"
        };
        public static string[] cfopsEntradasOutrasUf55 = new string[] {
        "2415","2414","2904"
        };
        public static string[] cfopsEntradasOutrasUf56 = new string[] {
        "2905","2906","2907"
        };
        public static string[] cfopsEntradasOutrasUf57 = new string[] {
        "2920", "2921"
        };
        public static string[] cfopsEntradasOutrasUf58 = new string[] {
        "2553","2554","2555","2910","2911","2917","2918","2919","2922","2923","2924","2925"
        };
        public static string[] cfopsEntradasOutrasUf59 = new string[] { };


        public static string[] cfopsEntradasExterior60 = new string[] {
        "3949"
        };
        public static string[] cfopsEntradasExterior61 = new string[] {
        "3949"
        };
        public static string[] cfopsEntradasExterior62 = new string[] {
        "3949"
        };
        public static string[] cfopsEntradasExterior63 = new string[] {
        "3553","3930"
        };
        public static string[] cfopsEntradasExterior64 = new string[] {
        "3949"
        };

        /// <summary>
        /// Likewise, the arrays suffixed 65 through 75 hold only "5" codes, 76 through 86 only "6"
        /// codes and 87 through 90 only "7" codes.
        /// </summary>
        public static string[] cfopsSaidasOutrasUf65 = new string[] {
        "5412", "5413", "5551", "5552", "5553", "5557"
        };
        public static string[] cfopsSaidasEstado66 = new string[] {
        "5908","5909","5949"
        };
        public static string[] cfopsSaidasEstado67 = new string[] {
        "5901","5903","5915","5916"
        };
        public static string[] cfopsSaidasEstado68 = new string[] {
        "5911","5912","5913"
        };
        public static string[] cfopsSaidasEstado69 = new string[] {
        "5914"
        };
        public static string[] cfopsSaidasEstado70 = new string[] {
        "5949"
        };
        public static string[] cfopsSaidasEstado71 = new string[] {
        "5904", "5415","5414"
        };
        public static string[] cfopsSaidasEstado72 = new string[] {
        "5905","5906","5907"
        };
        public static string[] cfopsSaidasEstado73 = new string[] {
        "5920","5921"
        };
        public static string[] cfopsSaidasEstado74 = new string[] {
        "5554","5555","5910","5911","5917","5918","5919","5922","5923","5924","5925","5926","5929","5932","5949"
        };
        public static string[] cfopsSaidasEstado75 = new string[] {
        "5451","5927","5928","5931"
        };
        public static string[] cfopsSaidasOutras76 = new string[] {
        "6412","6413","6413","6551","6552","6553","6556","6557"
        };
        public static string[] cfopsSaidasOutras77 = new string[] {
        "6908","6909","6949"
        };
        public static string[] cfopsSaidasOutras78 = new string[] {
        "6901","6902","6903","6924","6915","6916","6925"
        };
        public static string[] cfopsSaidasOutras79 = new string[] {
        "6911","6912","6913"
        };
        public static string[] cfopsSaidasOutras80 = new string[] {
        "6914"
        };
        public static string[] cfopsSaidasOutras81 = new string[] {
        "6949"
        };
        public static string[] cfopsSaidasOutras82 = new string[] {
        "6904", "6415","6414"
        };
        public static string[] cfopsSaidasOutras83 = new string[] {
        "6905","6906","6907"
        };
        public static string[] cfopsSaidasOutras84 = new string[] {
        "6920","6921"
        };
        public static string[] cfopsSaidasOutras85 = new string[] {
        "6554","6555","6910","6911","6917","6918","6919","6922","6923","6924","6925","6926","6929","6932","6949"
        };
        public static string[] cfopsSaidasOutras86 = new string[] {
        "6931"
        };
        public static string[] cfopsSaidasExterior87 = new string[] {
        "7551","7553","7556"
        };
        public static string[] cfopsSaidasExterior88 = new string[] {
        "7101","7102","7103","7104","7105","7106","7109","7110","7112","7113","7114","7115","7116","7117","7118","7119","7120","7122","7123","7123","7124","7125","7127","7401","7402","7403","7405","7501","7502"
        };
        public static string[] cfopsSaidasExterior89 = new string[] {
        "7101","7102","7103","7104","7105","7106","7109","7110","7112","7113","7114","7115","7116","7117","7118","7119","7120","7122","7123","7123","7124","7125","7127","7401","7402","7403","7405","7501","7502"
        };
        public static string[] cfopsSaidasExterior90 = new string[] {
        "7949"
        };
        public static string[] cfopsSaidasExterior91 = new string[] { };
        public static string[] cfopsSaidasExterior92 = new string[] { };




        /// <summary>
        /// This array and the next three are merged last by ObterMovimentosEntrada. "1552" and
        /// "2552" in cfopTransfParaAtivoImob appear in no other entry array, so that array is their
        /// only route into the result.
        /// </summary>
        public static string[] cfopAquisicaoMaterial = new string[]{
            "1407","2407","3556"
        };
        public static string[] cfopTransfParaAtivoImob = new string[] {
            "1552","2552"
        };
        public static string[] cfopTransfMaterial = new string[] {
            "1557","1556","2556","2557"
        };
        /// <summary>
        /// Mixes 1xxx, 2xxx and 3xxx codes, so calling Exterior on it returns "3553" and "3930".
        /// </summary>
        public static string[] cfopOutrasEntradasAquisicoes = new string[] {
        "1905","1906","1907","1908","1909","1910","1911","1912","1913","1914","1917","1918","1919","1920","1921","1922","1923","1924",
        "1925","1926","1949","2905","2906","2907","2908","2909","2910","2911","2912","2913","2914","2922","2923","2924","2925","2949",
        "3553","3930"
        };

        /// <summary>
        /// Holds exit codes starting with "5" and "6". DentroDoEstadoSaidas on it keeps the 5xxx
        /// entries in their order, starting with "5414", and drops "6414" and the other 6xxx codes.
        /// </summary>
        public static string[] cfopRemessa = new string[] {
        "5414","5415","5451","5500","5501","5502","5554","5901","5904","5905","5908","5910","5911","5912","5914","5915","5917","5920","5923",
        "5924","6414","6415","6500","6501","6502","6554","6901","6904","6905","6908","6910","6911","6912","6914","6915","6917","6920","6923","6924",
        "5504","5505","5657","5663","5666","5934","6504","6657","6663","6666","6934"
        };

        /// <summary>
        /// Entries are dotted strings. SomenteNCMRegistro66 and SemNCMRegistro66 compare
        /// Movimento.Ncm to them by exact, case-sensitive equality, so an undotted "27101210" does
        /// not match "2710.12.10".
        /// </summary>
        public static string[] NcmRegistro66 = new string[] { 
        "4901.99.00","4902.90.00","2716.00.00","2709.00.10","2709.00.90",
        "2710.12.10","2710.12.20","2710.12.21","2710.12.22","2710.12.23","2710.12.24","2710.12.25","2710.12.26","2710.12.27","2710.12.28",
        "2710.12.29","2710.12.30","2710.12.40","2710.12.41","2710.12.42","2710.12.43","2710.12.44","2710.12.45","2710.12.46","2710.12.47",
        "2710.12.48","2710.12.49","2710.12.50","2710.12.51","2710.12.52","2710.12.53","2710.12.54","2710.12.55","2710.12.56","2710.12.57",
        "2710.12.58","2710.12.59","2710.12.60", "2710.12.90",
        "2710.19.10","2710.19.11","2710.19.31","2710.19.32",
        "2710.19.91","2710.19.92","2710.19.93","2710.19.94","2710.19.99",
        "2710.20.00",
        "2710.91.00","2710.99.00",
        "2711.11.00","2711.12.10","2711.12.90","2711.13.00","2711.14.00"
        };
        #endregion

        #region "Funcões" 
        /// <summary>
        /// Keeps codes whose first character is "1", in their original order and with repeats, in a
        /// new array; the source is left as it was. On CfopsEntradasCompras it keeps "1128" and the
        /// other 1xxx codes and drops "2128" and every 2xxx and 3xxx code. A null element throws
        /// NullReferenceException.
        /// </summary>
        public static string[] DentroDoEstadoEntradas(this string[] cfops)
        {
            return cfops.Where(v => v.StartsWith("1")).ToArray();
        }

        /// <summary>
        /// Same pattern for prefix "5": on cfopsSaidasTransferencias it returns the five codes
        /// "5151", "5152", "5153", "5155" and "5156".
        /// </summary>
        public static string[] DentroDoEstadoSaidas(this string[] cfops)
        {
            return cfops.Where(v => v.StartsWith("5")).ToArray();
        }

        /// <summary>
        /// Same pattern for prefix "2": on cfopsEntradasComunicacoes it returns the six codes
        /// "2301" through "2306".
        /// </summary>
        public static string[] ForaDoEstadoEntradas(this string[] cfops)
        {
            return cfops.Where(v => v.StartsWith("2")).ToArray();
        }

        /// <summary>
        /// Same pattern for prefix "6": on CfopNaoContribuinteDma it returns all five entries
        /// unchanged.
        /// </summary>
        public static string[] ForaDoEstadoSaidas(this string[] cfops)
        {
            return cfops.Where(v => v.StartsWith("6")).ToArray();
        }

        /// <summary>
        /// Accepts both "3" and "7", so entry and exit codes from abroad come back together; on
        /// cfopsEntradasOutras it returns "3949", "3553" and "3930" in that order.
        /// </summary>
        public static string[] Exterior(this string[] cfops)
        {
            return cfops.Where(v => v.StartsWith("3") || v.StartsWith("7")).ToArray();
        }


        /// <summary>
        /// Matches by substring, so any CstIcms containing ".50" or ".51" qualifies wherever that
        /// text sits. A null CstIcms throws NullReferenceException once the query is enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> CstSuspensao(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => c.CstIcms.Contains(".50") || c.CstIcms.Contains(".51"));
        }

        /// <summary>
        /// Applies the same ".40" substring test as TenhaCst40.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> CstIsentas(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => c.CstIcms.Contains(".40"));
        }

        /// <summary>
        /// Keeps movements whose CstIcms contains ".20" anywhere.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> CstNaoDedudivel(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => c.CstIcms.Contains(".20"));
        }

        /// <summary>
        /// A value passes only if it contains ".50" or ".51" and contains neither ".20" nor ".40";
        /// a string holding both ".51" and ".40" is dropped.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> CstRemessaRetornoExterior(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => !c.CstIcms.Contains(".20") && !c.CstIcms.Contains(".40") && (c.CstIcms.Contains(".50") || c.CstIcms.Contains(".51")));
        }

        /// <summary>
        /// Unlike the other Movimento filters, ToArray runs the query at once. Later changes to the
        /// source are not seen, and a null Cfop throws here rather than on enumeration.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SaidasForaEstado(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(v => v.Cfop.StartsWith("6")).ToArray();
        }


        public static System.Collections.Generic.IEnumerable<Movimento> TenhaCst40(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => c.CstIcms.Contains(".40"));
        }

        /// <summary>
        /// For non-null CstIcms, this keeps exactly the movements that TenhaCst40 drops.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> NaoTenhaCst40(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => !c.CstIcms.Contains(".40"));
        }

        /// <summary>
        /// Substring test, so ".41" anywhere in CstIcms qualifies.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> ApenasCstIcms41(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => c.CstIcms.Contains(".41"));
        }

        /// <summary>
        /// A null Ncm is never in NcmRegistro66, so such movements are dropped without throwing.
        /// The array is read each time the query is enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SomenteNCMRegistro66(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => NcmRegistro66.Contains(c.Ncm));
        }

        /// <summary>
        /// Drops any movement whose CstIcms contains ".50" or ".41" and keeps all others.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SemCstSuspensao(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => !c.CstIcms.Contains(".50") && !c.CstIcms.Contains(".41"));
        }

        /// <summary>
        /// Keeps movements whose Ncm is not in NcmRegistro66. For a null Ncm the first test is
        /// already true, so the Equals call is short-circuited and nothing throws.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SemNCMRegistro66(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.Where(c => !NcmRegistro66.Contains(c.Ncm) || c.Ncm.Equals(string.Empty));
        }

        /// <summary>
        /// Each movement's DocEntry is checked with a linear scan of docEntrys, so the cost grows
        /// with both sizes. A null docEntrys throws ArgumentNullException when the query is
        /// enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SemOsDocumentos(this System.Collections.Generic.IEnumerable<Movimento> movimentos, int[] docEntrys)
        {
            return movimentos.Where(c => !docEntrys.Contains(c.DocEntry));
        }

        /// <summary>
        /// Builds a new list on each call by appending nineteen arrays in order. Codes repeated
        /// across arrays make the list longer but do not change the result, since only membership
        /// is tested. The list is fixed at call time, so later edits to the arrays do not affect a
        /// query already returned.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosEntrada(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            var cfops = new System.Collections.Generic.List<string>();

            cfops.AddRange(CfopsEnergiaEletricaPetroleo);
            cfops.AddRange(CfopsEntradasCompras);
            cfops.AddRange(cfopsEntradasTransferencias);
            cfops.AddRange(cfopsEntradasDevolucoesAnulacoes);
            cfops.AddRange(cfopsEntradasComunicacoes);
            cfops.AddRange(cfopsEntradasTransportes);
            cfops.AddRange(cfopsEntradasAtivoImob);
            cfops.AddRange(cfopsEntradasMatUsoConsumo);
            cfops.AddRange(cfopsEntradasOutras);
            cfops.AddRange(cfopsExteriorDevolucoesAnulacoesEntradas);
            cfops.AddRange(cfopsExteriorComunicacoesEntradas);
            cfops.AddRange(cfopsExteriorAtivoImob);
            cfops.AddRange(cfopsExteriorMatUsoConsumo);
            cfops.AddRange(cfopsExteriorOutrasEntradas);
            cfops.AddRange(cfopAquisicaoMaterial);
            cfops.AddRange(cfopTransfParaAtivoImob);
            cfops.AddRange(cfopTransfMaterial);
            cfops.AddRange(cfopEntradasRetornos);
            cfops.AddRange(cfopOutrasEntradasAquisicoes);

            // A movement is kept when its Cfop equals a listed code exactly. A null Cfop is simply
            // not found, because List.Contains accepts null.
            return movimentos.Where(x => cfops.Contains(x.Cfop));
        }

        /// <summary>
        /// Same approach as ObterMovimentosEntrada, but with the ten exit arrays appended below.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosSaidas(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            var cfops = new System.Collections.Generic.List<string>();

            cfops.AddRange(cfopsSaidasVendas);
            cfops.AddRange(cfopsSaidasTransferencias);
            cfops.AddRange(cfopsSaidasDevolucoesAnulacoes);
            cfops.AddRange(cfopsSaidasEnergia);
            cfops.AddRange(cfopsSaidasComunicacoes);
            cfops.AddRange(cfopsSaidasTransportes);
            cfops.AddRange(cfopsSaidasOutras);
            cfops.AddRange(cfopsExteriorDevolucoesAnulacoes);
            cfops.AddRange(cfopsExteriorComunicacoes);
            cfops.AddRange(cfopsExteriorOutras);

            return movimentos.Where(x => cfops.Contains(x.Cfop));
        }

        #endregion
    }
}
