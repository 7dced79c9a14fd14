namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador do tipo de ajuste (registros M220/M620, IND_AJ).</summary>
    public enum IndicadorTipoAjusteEnum
    {
        AjusteReducao = 0,
        AjusteAcrescimo = 1
    }
}
