/*
 * Three-state answer: 0 marks an unfilled field, 1 yes, 2 no, each with display text.
 */
using System.ComponentModel;

namespace GaldeZa.DI.DCTF.Settings.enums
{
    public enum EventosEspeciaisEnum
    {
        [Description("Não Preenchido")]
        NaoPreenchido = 0,

        [Description("Sim")]
        Sim = 1,

        [Description("Não")]
        Nao = 2
    }
}
