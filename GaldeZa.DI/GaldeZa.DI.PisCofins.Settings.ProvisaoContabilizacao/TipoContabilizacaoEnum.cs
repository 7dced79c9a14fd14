/*
 * Says what an accounting run posts: the PIS/COFINS calculation (1), F100 (2) or F120 (3). Each
 * has a Description text.
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public enum TipoContabilizacaoEnum
    {
        [Description("Contabilizar Apuração PIS/COFINS")]
        ContabilizacaoPISCOFINS = 1,
        [Description("Contabilizar F100")]
        ContabilizacaoF100 = 2,
        [Description("Contabilizar F120")]
        ContabilizacaoF120 = 3,
    }
}
