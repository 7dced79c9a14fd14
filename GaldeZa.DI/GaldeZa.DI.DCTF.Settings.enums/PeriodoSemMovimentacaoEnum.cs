/*
 * Three-state flag: 0 unfilled, 1 yes, 2 no, with display text in each Description attribute.
 */
using System.ComponentModel;

namespace GaldeZa.DI.DCTF.Settings.enums
{
    public enum PeriodoSemMovimentacaoEnum
    {
        [Description("Não Preenchido")]
        NaoPreenchido = 0,

        [Description("Sim")]
        Sim = 1,

        [Description("Não")]
        Nao = 2
    }
}
