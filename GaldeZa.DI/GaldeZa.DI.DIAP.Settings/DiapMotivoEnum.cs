/*
 * DIAP reason codes are numbered 1 to 6, with no zero member.
 */
namespace GaldeZa.DI.DIAP.Settings
{
    public enum DiapMotivoEnum
    {
        Padrao = 1,
        Baixa = 2,
        Temporaria = 3,
        Atividades = 4,
        Fiscal = 5,
        Regime = 6
    }
}
