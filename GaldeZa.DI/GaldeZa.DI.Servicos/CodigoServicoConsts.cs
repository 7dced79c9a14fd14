/*
 * Names integer municipality codes as constants and groups them in two static lists.
 * MunicipioVencimento holds the values of every constant except MunicipioParanaibaMs (2255), and
 * MunicipioBeneficioFiscal holds only that one. The lists repeat the numbers as literals instead
 * of referring to the constants, so a changed constant must also be changed in the matching list.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Servicos
{
    public class CodigoServicoConsts
    {
        public const int MunicipioCampinasSp = 4888;
        public const int MunicipioTeresinaPi = 3181;
        public const int MunicipioCastanhalPa = 2452;
        public const int MunicipioRioBrancoAc = 16;
        public const int MunicipioPinhaisPr = 3455;
        public const int MunicipioGravataiRs = 4099;
        public const int MunicipioAmericanaSp = 4798;
        public const int MunicipioNovaLimaMg = 1864;
        public const int MunicipioParauapebasPa = 2505;
        public const int MunicipioParanavaiPr = 3445;
        public const int MunicipioCachoeirinhaRs = 3976;
        public const int MunicipioSaoFranciscoDoSulSc = 4653;
        public const int MunicipioAraucariaPr = 3211;
        public const int MunicipioRecifePe = 2914;
        public const int MunicipioSalvadorBa = 537;
        public const int MunicipioAnanindeuaPa = 2426;
        public const int MunicipioParanaguaPr = 3443;
        public const int MunicipioBragancaPaulistaSp = 4866;
        public const int MunicipioRioDeJaneiroRj = 3656;
        public const int MunicipioParanaibaMs = 2255;
        public const int MunicipioPalhocaSc = 4592;
        public const int MunicipioEstanciaVelhaRs = 4070;
        public const int MunicipioPortoDePedrasAl = 101;
        public const int MunicipioMaragogiAl = 71;
        public const int MunicipioMorenoPe = 2891;
        public const int MunicipioRioDasOstrasRj = 3655;

        /// <summary>
        /// Twenty-five codes, in the same order as the constants above with 2255 skipped. The field
        /// is static and mutable, so any Add or Remove affects every caller in the process.
        /// </summary>
        public static List<int> MunicipioVencimento = new List<int>{
            4888,3181,2452,16,3455,4099,4798,1864,2505,3445,3976,4653,3211,2914,537,2426,3443,4866,
            3656,4592,4070,101,71,2891,3655           
        };

        /// <summary>
        /// Contains only the value of MunicipioParanaibaMs.
        /// </summary>
        public static List<int> MunicipioBeneficioFiscal = new List<int>{2255};
    }
}
