/*
 * Status of an accounting history entry: generated (1) or cancelled (2).
 */
namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public enum StatusHistoricoContabilizacaoPISCOFINSEnum
    {
        Gerado = 1,
        Cancelado = 2
    }
}
