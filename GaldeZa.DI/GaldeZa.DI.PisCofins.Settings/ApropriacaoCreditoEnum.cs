namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Método de apropriação de créditos comuns (registro 0110, IND_APRO_CRED).</summary>
    public enum ApropriacaoCreditoEnum
    {
        None = 0,
        NenhumaOpNaoIncidencia = None,
        Direta = 1,
        Proporcional = 2
    }
}
