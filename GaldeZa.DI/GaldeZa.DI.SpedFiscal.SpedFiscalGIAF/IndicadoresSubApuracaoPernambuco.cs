using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    /// <summary>
    /// Dicionário de legendas
    /// </summary>
    public static class IndicadoresSubApuracaoPernambuco
    {
        /// <summary>
        /// Propriedade que guarda os Indicadores
        /// </summary>
        public static Dictionary<string, string> Valores { get; set; } = new Dictionary<string, string>
        {
            { "02", "sub-apuração 02 (Uso exclusivo Central de Distribuição)" },
            { "03", "sub-apuração 03" },
            { "04", "sub-apuração 04" },
            { "05", "sub-apuração 05" },
            { "06", "sub-apuração 06" },
            { "07", "sub-apuração 07" },
            { "08", "sub-apuração 08" },
            { "09", "sub-apuração 09" },
            { "10", "sub-apuração 10" },
            { "11", "sub-apuração 11" },
            { "12", "sub-apuração 12" },
            { "13", "sub-apuração 13" },
            { "14", "sub-apuração 14" },
            { "15", "sub-apuração 15" },
            { "16", "sub-apuração 16" },
            { "17", "sub-apuração 17" },
            { "18", "sub-apuração 18" },
            { "19", "sub-apuração 19" },
            { "20", "sub-apuração 20" },
            { "21", "sub-apuração 21" },
            { "22", "sub-apuração 22" },
            { "23", "sub-apuração 23" },
            { "24", "sub-apuração 24" },
            { "25", "sub-apuração 25" },
            { "26", "sub-apuração 26" },
            { "27", "sub-apuração 27" },
            { "28", "sub-apuração 28" },
            { "29", "sub-apuração 29" },
            { "30", "sub-apuração 30" },
            { "31", "sub-apuração 31" },
            { "32", "sub-apuração 32" },
            { "33", "sub-apuração 33" },
            { "34", "sub-apuração 34" },
            { "35", "sub-apuração 35" },
            { "36", "sub-apuração 36" },
            { "37", "sub-apuração 37" },
            { "38", "sub-apuração 38" },
            { "39", "sub-apuração 39" },
            { "40", "sub-apuração 40" },
            { "41", "sub-apuração 41" },
            { "42", "sub-apuração 42" },
            { "43", "sub-apuração 43" },
            { "44", "sub-apuração 44" },
            { "45", "sub-apuração 45" },
            { "46", "sub-apuração 46" },
            { "47", "sub-apuração 47" },
            { "48", "sub-apuração 48" },
            { "49", "sub-apuração 49" },
            { "50", "sub-apuração 50" },
        };
    }
}
