namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Incidência da contribuição previdenciária no período (registro 0145, COD_INC_TRIB).</summary>
    public enum IndicadorIncidenciaPeriodoReceitaBrutaEnum
    {
        Nenhum = 0,
        NaoDefinida = Nenhum,
        ExclusivoComBaseReceita = 1,
        ReceitaRemuneracoesPagas = 2
    }
}
