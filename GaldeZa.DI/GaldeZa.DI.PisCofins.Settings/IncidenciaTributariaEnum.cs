namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Código indicador da incidência tributária no período (registro 0110, COD_INC_TRIB).</summary>
    public enum IncidenciaTributariaEnum
    {
        None = 0,
        NaoCumulativo = 1,
        Cumulativo = 2,
        NaoCumulativoECumulativo = 3
    }
}
